/*
 * Runs a three-table treatment scene for the Gorilla character through chained timer callbacks.
 * Each table move ticks until _mover reports completion, then stops its own timer. The first table
 * holds the pincet and brush, the second the ultraviolet and stone tools, and the third the
 * brackets. Each *PartPassed handler waits 0.5 s, then drops the current table while the next
 * rises in parallel. The tooth colliders used for brackets stay disabled until the bracket phase
 * begins, and the scene ends with the mouth closing.
 */
using System.Collections.Generic;
using GameCore;
using GameCore.Managers;
using UnityEngine;

namespace GameUI
{
    class GorillaGameplayController : BaseGameplayController
    {
        /// <summary>
        /// Receives each placed bracket through SetBrecket.
        /// </summary>
        private BrecketsController _brecketsController;
        
        private GameObject _firstTable;
        private GameObject _secondTable;
        private GameObject _thirdTable;

        private GameObject _brush;
        private GameObject _ultraviolet;

        private PincetComponent _pincet;
        private BrushComponent _toothbrush;
        private UltravioletComponent _ultravioletComponent;
        private StoneCleanerComponent _stoneComponent;
        /// <summary>
        /// Holds one entry per child of the third table. Every child is expected to carry a
        /// BrecketComponent, since SetToolUsage enables them all.
        /// </summary>
        private List<BrecketComponent> _breketsComponent;
        /// <summary>
        /// Holds the colliders on teeth 6 to 11 of both jaws, twelve in total. They are kept
        /// disabled until the bracket phase.
        /// </summary>
        private List<BoxCollider2D> _brecketHolderColliders;

        public GorillaGameplayController() { }

        public GorillaGameplayController(Transform gamePage) : base(gamePage)
        {
            _animal = new GorillaController();
            _animal.Init(gamePage);
            
            _firstTable = gamePage.Find("Table_First").gameObject;
            _secondTable = gamePage.Find("Table_Second").gameObject;
            _thirdTable = gamePage.Find("Table_Third").gameObject;

            _pincet = _firstTable.transform.Find("Pincet").GetComponent<PincetComponent>();
            _toothbrush = _firstTable.transform.Find("Toothbrush_Gorilla").Find("ToothbrashPointer")
                .GetComponent<BrushComponent>();
            _ultravioletComponent = _secondTable.transform.Find("Ultraviolettool").Find("UltravioletPoint")
                .GetComponent<UltravioletComponent>();
            _stoneComponent = _secondTable.transform.Find("StoneTool").Find("StonePointer")
                .GetComponent<StoneCleanerComponent>();
            _breketsComponent = new List<BrecketComponent>();
            for (int i = 0; i < _thirdTable.transform.childCount; i++)
            {
                _breketsComponent.Add(_thirdTable.transform.GetChild(i).GetComponent<BrecketComponent>());
            }
            List<GameObject> objectsToSet = new List<GameObject>
            {
                _firstTable, _secondTable, _thirdTable,
                _bin
            };
            SetObjectsToStartPositions(objectsToSet);
            _brush = _firstTable.transform.Find("Toothbrush_Gorilla").gameObject;
            _ultraviolet = _secondTable.transform.Find("Ultraviolettool").gameObject;
            _brecketsController = new BrecketsController();
            _brecketHolderColliders = new List<BoxCollider2D>();

            // Both jaws must have at least 12 children, since the loop reads indices 6 through 11
            // from each.
            var collidersUp = gamePage.Find("LargeCharacter").Find("Head")
                .Find("Mouth").Find("Open").Find("Teeth").Find("Up");
            var collidersDown = gamePage.Find("LargeCharacter").Find("Head")
                .Find("Mouth").Find("Open").Find("Teeth").Find("Down");
            // Entries alternate upper then lower: index 0 is Up child 6, index 1 is Down child 6,
            // and so on up to index 11, which is Down child 11.
            for (int i = 6; i < 12; i++)
            {
                _brecketHolderColliders.Add(collidersUp.GetChild(i).GetComponent<BoxCollider2D>());
                _brecketHolderColliders.Add(collidersDown.GetChild(i).GetComponent<BoxCollider2D>());
            }
            // Disabled at once; SetToolUsage("Breckets") turns them back on.
            ActivationOfBrecketsHolder(false);
        }

        /// <summary>
        /// Sets enabled on every collected tooth collider. It is called off by the constructor and
        /// on by the bracket phase.
        /// </summary>
        private void ActivationOfBrecketsHolder(bool value)
        {
            foreach (BoxCollider2D bc in _brecketHolderColliders)
            {
                bc.enabled = value;
            }
        }
        

        protected override void MakeFirstAction()
        {
            // Waits 0.8 s, then starts the first table.
            _timer.AddTimer(ShowFirstTableTimerStarter, null, 0.8f);
        }

        private void ShowFirstTableTimerStarter(object obj) {
            // Runs once. It registers animators, plays a sound, starts the first table's repeating
            // rise and advances progress one state.
            InitAnimations();
            C_Audio.f_PlayOneShot(5);
            _timer.AddTimer (SetFirstTableToGamePosition, null, 0.01f, true);
            _progress.SetNextState();
        }

        private void InitAnimations()
        {
            // Alongside ears, brows, eyes and body, the three hair animators are registered so
            // they start and stop with the rest.
            _animController.AddAnimators(new []
            {
                _largeCharacter.transform.Find("Head").Find("Ears").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head").Find("Brows").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head").Find("Eyes").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head").Find("Hair").Find("Border").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head").Find("Hair").Find("Bow").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head").Find("Hair").Find("Center").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Body").GetComponent<Animator>()
            });
        }
        
        //поднимаем первый стол
        private void SetFirstTableToGamePosition(object obj)
        {
            if (!_firstTable.activeInHierarchy)
            {
                _firstTable.SetActive(true);
            }
            // Character animations start only once the table is fully in place.
            if( _mover.ShowObjectBottomToTop(_firstTable.transform)){
                _animController.StartPlayAnim();
                _timer.StopTimer(SetFirstTableToGamePosition);
            }
        }

        //падение первого стола
        private void SetFirstTableToStartPosition(object obj)
        {
            // Brush dragging is forced off on each tick while the table falls.
            if (_brush.GetComponent<DragHandler>().isDragActive)
            {
                _brush.GetComponent<DragHandler>().isDragActive = false;
            }
            if (_mover.HideObjectTopToBottom(_firstTable.transform))
            {
                _timer.StopTimer(SetFirstTableToStartPosition);
                _firstTable.SetActive(false);
            }
        }

        //поднимаем второй стол
        private void SetSecondTableToGamePosition(object obj)
        {
            if (!_secondTable.activeInHierarchy)
            {
                _secondTable.SetActive(true);
            }
            // The second table's arrival advances progress.
            if( _mover.ShowObjectBottomToTop(_secondTable.transform)){
                _progress.SetNextState();
                _timer.StopTimer(SetSecondTableToGamePosition);
            }
        }

        //падение второго стола
        private void SetSecondTableToStartPosition(object obj)
        {
            // Turns ultraviolet dragging off during the drop; stone-tool dragging was already
            // turned off in SecondPartPassed.
            if (_ultraviolet.GetComponent<DragHandler>().isDragActive)
            {
                _ultraviolet.GetComponent<DragHandler>().isDragActive = false;
            }
            if (_mover.HideObjectTopToBottom(_secondTable.transform))
            {
                _timer.StopTimer(SetSecondTableToStartPosition);
                _secondTable.SetActive(false);
            }
        }

        //поднимаем третий стол
        private void SetThirdTableToGamePosition(object obj)
        {
            if (!_thirdTable.activeInHierarchy)
            {
                _thirdTable.SetActive(true);
            }
            // On arrival, progress advances. The bracket colliders still wait for
            // SetToolUsage("Breckets").
            if( _mover.ShowObjectBottomToTop(_thirdTable.transform)){
                _progress.SetNextState();
                _timer.StopTimer(SetThirdTableToGamePosition);
            }
        }

        //падение третьего стола
        private void SetThirdTableToStartPosition(object obj)
        {
            if (_mover.HideObjectTopToBottom(_thirdTable.transform))
            {
                _timer.StopTimer(SetThirdTableToStartPosition);
                _thirdTable.SetActive(false);
            }
        }
        
        //события
        public void FirstPartPassed(bool data)
        {
            // Locks pincet and brush dragging, then calls FirstPartAction after 0.5 s. The bool
            // argument is not used.
            _pincet.GetComponent<PincetDragComponent>().isDragActive = false;
            _brush.GetComponent<DragHandler>().isDragActive = false;
            _timer.AddTimer(FirstPartAction, null, 0.5f);
        }

        private void FirstPartAction(object obj)
        {
            // The first table falls and the second rises at the same time, each on its own
            // repeating timer.
            _timer.AddTimer(SetFirstTableToStartPosition, null, 0.01f, true);
            _timer.AddTimer(SetSecondTableToGamePosition, null, 0.01f, true);
        }

        public void SecondPartPassed(bool data)
        {
            // Locks the stone tool through its parent and the ultraviolet drag, then after 0.5 s
            // swaps the second table for the third.
            _stoneComponent.transform.parent.GetComponent<DragHandler>()
                .isDragActive = false;
            _ultraviolet.GetComponent<UltravioletDragComponent>().isDragActive = false;
            _timer.AddTimer(SecondPartAction, null, 0.5f);
        }

        private void SecondPartAction(object obj)
        {
            _timer.AddTimer(SetSecondTableToStartPosition, null, 0.01f, true);
            _timer.AddTimer(SetThirdTableToGamePosition, null, 0.01f, true);
        }

        //закончили приклеивание брекетов
        public void ThirdPartPassed(bool data)
        {
            // Locks nothing; after 0.5 s, ThirdPartAction winds the scene down.
            _timer.AddTimer(ThirdPartAction, null, 0.5f);
        }

        private void ThirdPartAction(object obj)
        {
            // The third table starts falling, but after 1 s StopThirdTable removes its timer and
            // deactivates it wherever it is. The mouth closes after 2 s.
            _timer.AddTimer(SetThirdTableToStartPosition, null, 0.01f, true);
            _animController.StopPlayAnim();
            _timer.AddTimer(StopThirdTable, null, 1f);
            _timer.AddTimer(CloseMouth, null, 2f);
            _progress.SetNextState();
        }

        private void StopThirdTable(object obj)
        {
            _timer.StopTimer(SetThirdTableToStartPosition);
            _thirdTable.SetActive(false);
        }
        private void ShowSecondTable(object obj)
        {
            C_Audio.f_PlayOneShot(5);
            _timer.AddTimer(SetSecondTableToGamePosition, null, 0.01f, true);   
        }

        public override void DeactivateListeners(){}

        /// <summary>
        /// Passes a placed bracket's tooth number and side flag unchanged to the brackets
        /// controller.
        /// </summary>
        public void SetBrecket(int num, bool side)
        {
            _brecketsController.UpdateTeethStatus(num, side);
        }

        /// <summary>
        /// Enables the tool named by toolPhase; an unmatched name does nothing. The Breckets case
        /// turns on the tooth colliders first, then every bracket.
        /// </summary>
        public override void SetToolUsage(string toolPhase)
        {
            switch (toolPhase)
            {
                case "Pincet":
                    _pincet.IsUsable = true;
                    break;
                case "Toothbrush_Gorilla":
                    C_Audio.f_SetPeriod(12, 0.61f);
                    _toothbrush.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{1, 3, 8});
                    break;
                case "Ultraviolettool":
                    C_Audio.f_SetPeriod(39, 1f);
                    _ultravioletComponent.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{4, 6, 10});
                    break;
                case "StoneTool":
                    C_Audio.f_SetPeriod(16, 0.34f);
                    _stoneComponent.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{2, 7, 9});
                    break;
                case "Breckets":
                    ActivationOfBrecketsHolder(true);
                    foreach (BrecketComponent next in _breketsComponent)
                    {
                        next.IsUsable = true;
                    }  
                    break;
            }
        }
    }
}

/*
 * Runs the lion level as four stages, each with its own tool table that slides in from the bottom
 * and later slides back out. The constructor finds every table, tool component, mouth overlay and
 * bad-tooth collider under the game page, then parks the tables and the bin at their start
 * positions. MakeFirstAction starts the chain. FirstPartPassed through FourthPartPassed are called
 * from outside: each locks the finished stage's tools (or, for stage three, its looping sound),
 * waits, and then swaps tables. The swap uses repeating timer callbacks that move a table a step
 * per tick and stop their own timer once the mover reports the move is complete. SetToolUsage
 * turns on single tools as the player reaches them.
 */
using GameApp;
using GameCore.Managers;
using UnityEngine;
using System.Collections.Generic;

namespace GameUI
{
    public class LionGameplayController : BaseGameplayController
    {
        private GameObject _firstTable;
        private GameObject _secondTable;
        private GameObject _thirdTable;
        private GameObject _fourthTable;
        /// <summary>
        /// Children of the open mouth. _targets and _dots start hidden and are shown when the
        /// second and third stages begin; _crack is never deactivated and only gets rigidbodies
        /// added to its children.
        /// </summary>
        private GameObject _targets;
        private GameObject _dots;
        private GameObject _crack;

        /// <summary>
        /// Root objects of the brush, dent clip and polishing machine, kept so their drag flags can
        /// be cleared when a stage ends or its table leaves.
        /// </summary>
        private GameObject _brush;
        private GameObject _dentClip;
        private GameObject _polishingMachine;

        private PincetComponent _pincet;
        private BrushComponent _toothbrush;
        private SyringeComponent _syringe;
        private DentClipComponent _dentClipComponent;
        /// <summary>
        /// One entry per child of the third table, each taken from that child's SetObj object; all
        /// of them are made usable together in the NewTooth phase.
        /// </summary>
        private List<TeethComponent> _teethComponent;
        private GelTubeComponent _gel;
        private PolishingToolComponent _polisher;

        /// <summary>
        /// Parallel lists. Index i holds the polygon collider of the i-th BadTeeth child and the
        /// circle collider on that child's first child, so both lists always have the same count.
        /// </summary>
        List<PolygonCollider2D> _badTeethPolygon;
        List<CircleCollider2D> _badTeethCircle;

        public LionGameplayController()
        {
        }

        /// <summary>
        /// Every scene path looked up below must exist: a Find that returns null makes the
        /// following .gameObject or GetComponent call throw.
        /// </summary>
        public LionGameplayController(Transform gamePage) : base(gamePage)
        {
            // _animal is inherited and gets the lion-specific controller, initialized from the
            // same game page.
            _animal = new LionController();
            _animal.Init(gamePage);
            _firstTable =  gamePage.Find("Table_First").gameObject;
            _secondTable =  gamePage.Find("Table_Second").gameObject;
            _thirdTable =  gamePage.Find("Table_Third").gameObject;
            _fourthTable =  gamePage.Find("Table_Fourth").gameObject;

            _pincet = _firstTable.transform.Find("Pincet").GetComponent<PincetComponent>();
            _toothbrush = _firstTable.transform.Find("Toothbrush_Lion/ToothbrashPointer").GetComponent<BrushComponent>();
            _syringe = _secondTable.transform.Find("Syringe/SyringePointer").GetComponent<SyringeComponent>();
            _dentClipComponent = _secondTable.transform.Find("DentClip/CollisionObject").GetComponent<DentClipComponent>();
            _gel = _fourthTable.transform.Find("GelBottle/ContactPoint").GetComponent<GelTubeComponent>();
            _polisher = _fourthTable.transform.Find("PolishingMachine/Rotator").GetComponent<PolishingToolComponent>();
            _teethComponent = new List<TeethComponent>();
            // Each child of the third table is expected to have a SetObj child carrying a
            // TeethComponent. With 3 children the list gets 3 entries, in child order.
            for (int i = 0; i < _thirdTable.transform.childCount; i++)
            {
                _teethComponent.Add(_thirdTable.transform.GetChild(i).Find("SetObj").GetComponent<TeethComponent>());
            }

            // _bin is inherited and is reset along with the four tables.
            List<GameObject> objects = new List<GameObject>{_firstTable,_secondTable,_thirdTable,_fourthTable,_bin};
            SetObjectsToStartPositions(objects);

            Transform openMouth = gamePage.transform.Find("LargeCharacter/Head/Mouth/Open");
            _targets = openMouth.Find("Targets").gameObject;
            _dots = openMouth.Find("Dotted").gameObject;
            _crack = openMouth.Find("CrackPack").gameObject;

            // Targets and dots stay hidden until the second and third stages start.
            _targets.SetActive(false);
            _dots.SetActive(false);

            _brush = _firstTable.transform.Find("Toothbrush_Lion").gameObject;

            _dentClip = _secondTable.transform.Find("DentClip").gameObject;

            _polishingMachine = _fourthTable.transform.Find("PolishingMachine").gameObject;

            _badTeethPolygon = new List<PolygonCollider2D>();
            _badTeethCircle = new List<CircleCollider2D>();
            Transform badTeethTransform = gamePage.transform.Find("LargeCharacter/Head/Mouth/Open/BadTeeth");
            for (int i = 0; i < badTeethTransform.childCount; i++)
            {
                _badTeethPolygon.Add(badTeethTransform.GetChild(i).GetComponent<PolygonCollider2D>());
                _badTeethCircle.Add(badTeethTransform.GetChild(i).GetChild(0).GetComponent<CircleCollider2D>());
            }
            // Off until the DentClip phase, so these colliders take no part in physics while
            // earlier tools are in use.
            ChangeStatusOfBadTeethColliders(false);
        }

        /// <summary>
        /// Toggles both collider lists through a shared index. This depends on the two lists having
        /// equal length, which the constructor ensures by filling them in the same loop.
        /// </summary>
        private void ChangeStatusOfBadTeethColliders(bool value)
        {
            for (int i = 0; i < _badTeethPolygon.Count; i++)
            {
                _badTeethPolygon[i].enabled = value;
                _badTeethCircle[i].enabled = value;
            }
        }

        /// <summary>
        /// Entry point of the sequence. The sound plays at once, and the first table starts moving
        /// 0.8 seconds later.
        /// </summary>
        protected override void MakeFirstAction()
        {
            _timer.AddTimer(ShowFirstTableTimerStarter, null, .8f, false);
            C_Audio.f_PlayOneShot(5,.89f);
        }

        private void InitAnimations()
        {
            // Animators for the lion's ears, eyes, three hair parts and body, registered together
            // so StartPlayAnim and StopPlayAnim drive all of them at once.
            Animator[] animators =
            {
                _largeCharacter.transform.Find("Head/Ears").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head/Eyes").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head/Hair/Border").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head/Hair/Sides").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head/Hair/Center").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Body").GetComponent<Animator>()
            };
            _animController.AddAnimators(animators);
        }

        /// <summary>
        /// Runs once. The animators are registered here, before the slide-in that ends by calling
        /// StartPlayAnim.
        /// </summary>
        private void ShowFirstTableTimerStarter(object obj)
        {
            InitAnimations();
            // Repeating 0.01-second timer; SetFirstTableToGamePosition removes it itself once the
            // slide ends.
            _timer.AddTimer(SetFirstTableToGamePosition,null,.01f,true);
            _progress.SetNextState();
        }

        /// <summary>
        /// Called on every tick. The first call activates the table, and each call advances the
        /// slide. When ShowObjectBottomToTop returns true, the timer is removed and the character
        /// animations start.
        /// </summary>
        private void SetFirstTableToGamePosition(object obj)
        {
            if (!_firstTable.activeInHierarchy)
            {
                _firstTable.SetActive(true);
            }

            if (_mover.ShowObjectBottomToTop(_firstTable.transform))
            {
                _timer.StopTimer(SetFirstTableToGamePosition);
                _animController.StartPlayAnim();
            }
        }

        /// <summary>
        /// Per-tick slide-out. The brush's drag is switched off before the table moves, and the
        /// table is deactivated only after HideObjectTopToBottom reports it is done.
        /// </summary>
        private void SetFirstTableToStartPosition(object obj)
        {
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

        /// <summary>
        /// The arrival of the second and third tables advances _progress; the arrival of the fourth
        /// table does not.
        /// </summary>
        private void SetSecondTableToGamePosition(object obj)
        {
            if (!_secondTable.activeInHierarchy)
            {
                _secondTable.SetActive(true);
            }

            if (_mover.ShowObjectBottomToTop(_secondTable.transform))
            {
                _progress.SetNextState();
                _timer.StopTimer(SetSecondTableToGamePosition);
            }
        }

        /// <summary>
        /// Same slide-out pattern as the first table, but clears the dent clip's drag component
        /// instead.
        /// </summary>
        private void SetSecondTableToStartPosition(object obj)
        {
            if (_dentClip.GetComponent<DentClipDragComponent>().isDragActive)
            {
                _dentClip.GetComponent<DentClipDragComponent>().isDragActive = false;
            }

            if (_mover.HideObjectTopToBottom(_secondTable.transform))
            {
                _timer.StopTimer(SetSecondTableToStartPosition);
                _secondTable.SetActive(false);
            }
        }

        private void SetThirdTableToGamePosition(object obj)
        {
            if (!_thirdTable.activeInHierarchy)
            {
                _thirdTable.SetActive(true);
            }

            if (_mover.ShowObjectBottomToTop(_thirdTable.transform))
            {
                _progress.SetNextState();
                _timer.StopTimer(SetThirdTableToGamePosition);
            }
        }

        /// <summary>
        /// The third table has no drag flag to clear before it slides out.
        /// </summary>
        private void SetThirdTableToStartPosition(object obj)
        {
            if (_mover.HideObjectTopToBottom(_thirdTable.transform))
            {
                _timer.StopTimer(SetThirdTableToStartPosition);
                _thirdTable.SetActive(false);
            }
        }

        private void SetFourthTableToGamePosition(object obj)
        {
            if (!_fourthTable.activeInHierarchy)
            {
                _fourthTable.SetActive(true);
            }

            if (_mover.ShowObjectBottomToTop(_fourthTable.transform))
            {
                _timer.StopTimer(SetFourthTableToGamePosition);
            }
        }

        /// <summary>
        /// Clears the polishing machine's drag before each step, then deactivates the table once
        /// the slide completes.
        /// </summary>
        private void SetFourthTableToStartPosition(object obj)
        {
            if (_polishingMachine.GetComponent<DragHandler>().isDragActive)
            {
                _polishingMachine.GetComponent<DragHandler>().isDragActive = false;
            }

            if (_mover.HideObjectTopToBottom(_fourthTable.transform))
            {
                _timer.StopTimer(SetFourthTableToStartPosition);
                _fourthTable.SetActive(false);
            }
        }

        /// <summary>
        /// Stage one is done. Brush and pincet drag are disabled immediately, and the table swap
        /// follows 0.5 seconds later.
        /// </summary>
        public void FirstPartPassed(bool data)
        {
            _brush.GetComponent<DragHandler>().isDragActive = false;
            _pincet.GetComponent<PincetDragComponent>().isDragActive = false;
            _timer.AddTimer(FirstPartAction, null, .5f, false);
        }

        /// <summary>
        /// The outgoing and incoming tables each get their own repeating timer, so the first table
        /// slides out while the second slides in. The mouth targets are then shown and ClearBin is
        /// called.
        /// </summary>
        private void FirstPartAction(object obj)
        {
            _timer.AddTimer(SetFirstTableToStartPosition,null,.01f,true);
            _timer.AddTimer(SetSecondTableToGamePosition,null,.01f,true);
            _targets.SetActive(true);
            ClearBin();
            C_Audio.f_PlayOneShot(5,.3f);
        }
        
        /// <summary>
        /// The gel bottle's drag handler sits on the parent of its ContactPoint, so the parent's
        /// component is the one cleared.
        /// </summary>
        public void FourthPartPassed(bool data)
        {
            _gel.transform.parent.GetComponent<DragHandler>().isDragActive = false;
            _polishingMachine.GetComponent<DragHandler>().isDragActive = false;
            _timer.AddTimer(FourthPartAction, null, .5f, false);
        }
        
        /// <summary>
        /// Sends the fourth table away and stops the character animations; CloseMouth runs one
        /// second later.
        /// </summary>
        private void FourthPartAction(object obj)
        {
            _timer.AddTimer(SetFourthTableToStartPosition,null,.01f,true);
            _animController.StopPlayAnim();
            _timer.AddTimer(CloseMouth,null,1f,false);
        }

        /// <summary>
        /// Syringe drag sits on the parent of SyringePointer. The swap to the third table waits 1
        /// second here, rather than the 0.5 used by the other stages.
        /// </summary>
        public void SecondPartPassed(bool data)
        {
            _syringe.transform.parent.GetComponent<SyringeDragComponent>().isDragActive = false;
            _dentClip.GetComponent<DentClipDragComponent>().isDragActive = false;
            _timer.AddTimer(SecondPartAction,null,1f,false);
        }

        private void SecondPartAction(object obj)
        {
            _timer.AddTimer(SetSecondTableToStartPosition,null,.01f,true);
            _timer.AddTimer(SetThirdTableToGamePosition,null,.01f,true);
            // The dots are activated only if they are not already active, and a kinematic
            // Rigidbody2D is added to each child only when it has none, so a repeated call adds
            // nothing twice.
            if (_dots != null && !_dots.activeInHierarchy)
            {
                _dots.SetActive(true);
                for (int i = 0; i < _dots.transform.childCount; i++)
                {
                    if (_dots.transform.GetChild(i).GetComponent<Rigidbody2D>() == null)
                    {
                        _dots.transform.GetChild(i).gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
                    }
                }
            }
        }

        /// <summary>
        /// Stops the looping sound at once; the table swap follows 0.5 seconds later.
        /// </summary>
        public void ThirdPartPassed(bool data)
        {
            C_Audio.f_StopLoopVolume();
            _timer.AddTimer(ThirdPartAction,null,.5f,false);
        }
        
        private void ThirdPartAction(object obj)
        {
            C_Audio.f_PlayOneShot(6);
            _timer.AddTimer(SetThirdTableToStartPosition,null,.01f,true);
            _timer.AddTimer(SetFourthTableToGamePosition,null,.01f,true);
            // Unlike _dots, _crack is not activated here. Only its children gain kinematic
            // rigidbodies, again skipping any child that already has one.
            if (_crack != null)
            {
                for (int i = 0; i < _crack.transform.childCount; i++)
                {
                    if (_crack.transform.GetChild(i).GetComponent<Rigidbody2D>() == null)
                    {
                        _crack.transform.GetChild(i).gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
                    }
                }
            }
        }

        private void AddRBToObject(GameObject obj)
        {
            obj.AddComponent<Rigidbody2D>().isKinematic = true;
        }

        public override void DeactivateListeners()
        {
        }

        /// <summary>
        /// Enables the tool named by toolPhase. Most of these strings are the same object names the
        /// constructor looks up, and any string not listed here does nothing.
        /// </summary>
        public override void SetToolUsage(string toolPhase)
        {

            switch (toolPhase)
            {

                case "Toothbrush_Lion":
                    C_Audio.f_SetPeriod(12, .61f);
                    _toothbrush.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{1,7,9});
                    break;
                case "Pincet":
                    _pincet.IsUsable = true;
                    break;
                case "Syringe":
                    C_Audio.f_SetPeriod(12, .61f);
                    _syringe.IsUsable = true;
                    break;
                // The bad-tooth colliders are switched on here, after being off since
                // construction.
                case "DentClip":
                    ChangeStatusOfBadTeethColliders(true);
                    _dentClipComponent.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{3,6,8,10});
                    break;
                // Every tooth on the third table becomes usable at once.
                case "NewTooth":
                    foreach (var tcomp in _teethComponent)
                    {
                        tcomp.IsUsable = true;
                    }
                    break;
                case "GelBottle":
                    _gel.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{2,11});
                    break;
                case "PolishingMachine":
                    C_Audio.f_SetPeriod(26, 7.7f);
                    _polisher.IsUsable = true;
                    break;
            }
        }
    }
}

/*
 * Runs the Gippo treatment scene as a chain of timer callbacks. Each step slides a table, the
 * X-ray unit or its screen into or out of view, or fades the screen; when it finishes, it stops
 * its own timer and schedules the next step. The public *PartPassed handlers receive tool events.
 * They lock the finished tools' dragging and, after 0.5 s, start the next transition. The order
 * is: first table, then X-ray and screen, then a fade into the tooth close-up, then the second
 * table (injection, cut, pus), then the third table (spray, tampons), and finally a fade back
 * before the mouth closes.
 */
using System.Collections.Generic;
using GameCore;
using GameCore.Managers;
using GameData;
using UnityEngine;

namespace GameUI
{
    class GippoGameplayController : BaseGameplayController
    {
        /// <summary>
        /// Counts clicks on the X-ray unit. Only the first click starts the X-ray move; later
        /// clicks just keep incrementing the count.
        /// </summary>
        private int _xrayClickCount;
        private GameObject _firstTable;
        private GameObject _secondTable;
        private GameObject _thirdTable;
        /// <summary>
        /// The injection target, cut line and pus are hidden in the constructor and shown one after
        /// another: the target when the second table arrives, the cut line in ThirdPartPassed, and
        /// the pus in ActivatePus.
        /// </summary>
        private GameObject _targetForInjection;
        private GameObject _lineForCut;
        /// <summary>
        /// The abscess is visible from the start; the ActivatePus loop narrows it, fades it and
        /// finally deactivates it.
        /// </summary>
        private GameObject _abscess;
        private GameObject _puse;
        private GameObject _xRay;
        private GameObject _xRayScreen;
        private GameObject _detailTooth;
        private GameObject _xRayCharacter;

        /// <summary>
        /// The brush and spray are the drag parents whose DragHandler flags the table movers
        /// toggle. The flux under _headSad is hidden only in FadeOutScreenEnd.
        /// </summary>
        private GameObject _brush;
        private GameObject _spray;
        private GameObject _flux;

        private BrushComponent _toothbrush;
        private SyringeComponent _syringe;
        private KnifeComponent _knife;
        private UltravioletComponent _ultravioletComponent;
        private StoneCleanerComponent _stoneComponent;
        /// <summary>
        /// Holds one entry per child of TamponBasket. Every child is expected to carry a
        /// TamponComponent, because later loops dereference each entry.
        /// </summary>
        private List<TamponComponent> _tamponComponent;
        private SprayComponent _sprayComponent;

        public GippoGameplayController() { }

        /// <summary>
        /// Looks up every scene object by name under gamePage, so a renamed object breaks
        /// construction. The injection target, cut line and pus are hidden one by one before
        /// DetailTooth itself is deactivated, so when the close-up is turned on later, only the
        /// abscess among them shows.
        /// </summary>
        public GippoGameplayController(Transform gamePage) : base(gamePage)
        {
            _animal = new GippoController();
            _animal.Init(gamePage);
            _firstTable = gamePage.Find("Table_First").gameObject;
            _secondTable = gamePage.Find("Table_Second").gameObject;
            _thirdTable = gamePage.Find("Table_Third").gameObject;
            _detailTooth = gamePage.Find("DetailTooth").gameObject;
            Transform toothBackground = _detailTooth.transform.Find("ToothBackground");
            _targetForInjection = toothBackground.Find("InjectTarget").Find("InjectionTarget").gameObject;
            _targetForInjection.SetActive(false);
            _lineForCut = toothBackground.Find("CutLine").gameObject;
            _lineForCut.SetActive(false);
            _puse = toothBackground.Find("Pus").gameObject;
            _puse.SetActive(false);
            _abscess = toothBackground.Find("Abscess").gameObject;
            _detailTooth.SetActive(false);
            _xRay = gamePage.Find("Xray").gameObject;
            // The collider stays off until SetXRayGamePosition finishes lowering the unit, so the
            // unit cannot be hit before it arrives.
            _xRay.GetComponent<BoxCollider2D>().enabled = false;
            _xRayScreen = gamePage.Find("XrayScreen").gameObject;
            _xRayCharacter = gamePage.Find("XrayCharacter").gameObject;
            _xRayCharacter.SetActive(false);
            _toothbrush = _firstTable.transform.Find("Toothbrush_Gippo").Find("ToothbrashPointer")
                .GetComponent<BrushComponent>();
            _ultravioletComponent = _firstTable.transform.Find("Ultraviolettool").Find("UltravioletPoint")
                .GetComponent<UltravioletComponent>();
            _stoneComponent = _firstTable.transform.Find("StoneTool").Find("StonePointer")
                .GetComponent<StoneCleanerComponent>();
            _syringe = _secondTable.transform.Find("Syringe").Find("SyringePointer").GetComponent<SyringeComponent>();
            _knife = _secondTable.transform.Find("Knife").Find("KnifePointer").GetComponent<KnifeComponent>();
            _sprayComponent = _thirdTable.transform.Find("Spray").Find("SprayPointer").GetComponent<SprayComponent>();
            _tamponComponent = new List<TamponComponent>();
            // The condition re-reads the basket's child count on each pass, so the children
            // present at construction define the tampon list.
            for (int i = 0; i < _thirdTable.transform.Find("TamponBasket").childCount; i++)
            {
                _tamponComponent.Add(_thirdTable.transform.Find("TamponBasket").GetChild(i).GetComponent<TamponComponent>());
            }

            List<GameObject> objectsToSet = new List<GameObject>
            {
                _firstTable, _secondTable, _thirdTable,
                _bin, _xRay, _xRayScreen
            };
            // Tables, bin, X-ray and screen are placed at their start positions by the base class
            // before any timer moves them.
            SetObjectsToStartPositions(objectsToSet);
            _brush = _firstTable.transform.Find("Toothbrush_Gippo").gameObject;
            _spray = _thirdTable.transform.Find("Spray").gameObject;
            _flux = _headSad.transform.Find("Flux").gameObject;
        }

        /// <summary>
        /// Waits 0.8 s, then starts the first table.
        /// </summary>
        protected override void MakeFirstAction()
        {
            _timer.AddTimer(ShowFirstTableTimerStarter, null, 0.8f);
        }

        /// <summary>
        /// Runs once. It registers animators, plays a sound, adds a repeating 0.01 s timer (last
        /// argument true) for the first table's rise, and advances progress one state.
        /// </summary>
        private void ShowFirstTableTimerStarter(object obj)
        {
            InitAnimations();
            C_Audio.f_PlayOneShot(5);
            _timer.AddTimer (SetFirstTableToGamePosition, null, 0.01f, true);
            _progress.SetNextState();
        }

        /// <summary>
        /// Called every tick. It activates the table on the first tick, then lets _mover step it
        /// upward. Only when the mover reports arrival do the character animations start and the
        /// timer get removed; otherwise this keeps being called.
        /// </summary>
        private void SetFirstTableToGamePosition(object obj)
        {
            if (!_firstTable.activeInHierarchy)
            {
                _firstTable.SetActive(true);
            }
            if( _mover.ShowObjectBottomToTop(_firstTable.transform)){
                _animController.StartPlayAnim();
                _timer.StopTimer(SetFirstTableToGamePosition);
            }
        }

        /// <summary>
        /// Registers the ears, brows, eyes and body animators before the first StartPlayAnim. Each
        /// path must exist under _largeCharacter.
        /// </summary>
        private void InitAnimations()
        {
            _animController.AddAnimators(new []
            {
                _largeCharacter.transform.Find("Head").Find("Ears").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head").Find("Brows").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Head").Find("Eyes").GetComponent<Animator>(),
                _largeCharacter.transform.Find("Body").GetComponent<Animator>()
            });
        }

        /// <summary>
        /// On each tick, forces brush dragging off so the brush cannot be held while the table
        /// drops. Deactivates the table once the mover reports it hidden.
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

        private void SetSecondTableToGamePosition(object obj)
        {
            if (!_secondTable.activeInHierarchy)
            {
                _secondTable.SetActive(true);
            }
            // On arrival, advances progress and reveals the injection target, the first job on
            // this table.
            if( _mover.ShowObjectBottomToTop(_secondTable.transform)){
                _progress.SetNextState();
                _timer.StopTimer(SetSecondTableToGamePosition);
                _targetForInjection.SetActive(true);
            }
        }

        private void SetThirdTableToGamePosition(object obj)
        {
            // Spray dragging is turned on here and turned off in SetSecondTableToStartPosition, so
            // the spray becomes draggable only once the third table starts rising.
            if (!_spray.GetComponent<DragHandler>().isDragActive)
            {
                _spray.GetComponent<DragHandler>().isDragActive = true;
            }
            if (!_thirdTable.activeInHierarchy)
            {
                _thirdTable.SetActive(true);
            }
            if( _mover.ShowObjectBottomToTop(_thirdTable.transform)){
                _timer.StopTimer(SetThirdTableToGamePosition);
            }
        }

        //убираем второй стол с объекта
        private void SetSecondTableToStartPosition(object obj)
        {
            if (_spray.GetComponent<DragHandler>().isDragActive)
            {
                _spray.GetComponent<DragHandler>().isDragActive = false;
            }
            // Chains straight into the third table: once the second table is hidden, the third
            // table's rise timer starts and progress advances one state.
            if (_mover.HideObjectTopToBottom(_secondTable.transform))
            {
                _timer.StopTimer(SetSecondTableToStartPosition);
                _secondTable.SetActive(false);
                _timer.AddTimer (SetThirdTableToGamePosition, null, 0.01f, true);
                _progress.SetNextState();
            }
        }

        //убираем третий стол с объекта
        private void SetThirdTableToStartPosition(object obj)
        {
            // With the third table down, FadeInScreen runs for the second time. By now the
            // close-up is active, so it takes the closing branch.
            if (_mover.HideObjectTopToBottom(_thirdTable.transform))
            {
                _timer.StopTimer(SetThirdTableToStartPosition);
                _thirdTable.SetActive(false);
                _timer.AddTimer (FadeInScreen, null, 0.01f, true);
            }
        }

        //показываем рентген
        private void SetXRayGamePosition(object obj)
        {
            if (!_xRay.activeInHierarchy)
            {
                _xRay.SetActive(true);
            }
            // The X-ray comes down from above. On arrival, progress advances and the collider is
            // enabled so that the first click can register.
            if(_mover.ShowObjectTopToBottom(_xRay.transform)){ 
                _progress.SetNextState();
                _xRay.GetComponent<BoxCollider2D>().enabled = true;
                _timer.StopTimer(SetXRayGamePosition);
            }
        }

        //скрываем рентген 
        private void SetXRayStartPosition(object obj)
        {
            // Whichever of this method and SetXRayScreenStartPosition finishes first stops both
            // timers and hides both objects, so the slower move is cut short.
            if (_mover.HideObjectBottomToTop(_xRay.transform))
            {
                _timer.StopTimer(SetXRayStartPosition);
                _timer.StopTimer(SetXRayScreenStartPosition);
                _xRayScreen.SetActive(false);
                _xRay.SetActive(false);
            }
        }

        private void SetXrayToWaitPosition(object obj)
        {
            // Removes the drop-in timer in case it is still registered, so only one mover drives
            // _xRay.
            _timer.StopTimer(SetXRayGamePosition);
            if (_mover.SetObjectToPosition(_xRay.transform, PositionHolder.GetXrayWaitPosition()))
            {
                // After reaching the wait position, z is set to -0.6 while x and y are kept.
                _xRay.transform.position = new Vector3(_xRay.transform.position.x,_xRay.transform.position.y, -0.6f);
                _timer.StopTimer(SetXrayToWaitPosition);
            }
        }

        private void SetXrayScreenToGamePosition(object obj)
        {
            if (!_xRayScreen.activeInHierarchy)
            {
                _xRayScreen.SetActive(true);
            }
            if ( _mover.ShowObjectTopToBottom(_xRayScreen.transform))
            {
                _timer.StopTimer(SetXrayScreenToGamePosition);
            }
        }

        //скрываем монитор рентгена
        private void SetXRayScreenStartPosition(object obj)
        {
            // Removes the screen's drop-in timer in case it is still running, so it cannot pull
            // against this upward move.
            _timer.StopTimer(SetXrayScreenToGamePosition);
            if (_mover.HideObjectBottomToTop(_xRayScreen.transform))
            {
                _timer.StopTimer(SetXRayScreenStartPosition);
                _timer.StopTimer(SetXRayStartPosition);
                _xRay.SetActive(false);
                _xRayScreen.SetActive(false);
            }
        }
    
        //события

        //после кариеса
        public void FirstPartPassed(bool data)
        {
            // Locks the ultraviolet, brush and stone tools through their parent objects, then
            // hands off to FirstPartAction after 0.5 s. The bool argument is not used.
            _ultravioletComponent.transform.parent.GetComponent<UltravioletDragComponent>()
                .isDragActive = false;
            _toothbrush.transform.parent.GetComponent<DragHandler>()
                .isDragActive = false;
            _stoneComponent.transform.parent.GetComponent<DragHandler>()
                .isDragActive = false;
            _timer.AddTimer(FirstPartAction, null, 0.5f);
        }
     
        /// <summary>
        /// The first table drops while the X-ray lowers at the same time. The X-ray character is
        /// shown before the X-ray arrives.
        /// </summary>
        private void FirstPartAction(object obj)
        {
            C_Audio.f_PlayOneShot(6);
            _timer.AddTimer(SetFirstTableToStartPosition, null, 0.01f, true);
            _xRayCharacter.SetActive(true);
            _timer.AddTimer(SetXRayGamePosition, null, 0.01f, true);
            C_Audio.f_PlayOneShot(35);
        }

        public void SecondPartPassed(bool data)
        {
            // Locks the X-ray screen against both hits and dragging, then after 0.5 s starts
            // hiding the X-ray parts and runs the first fade.
            _xRayScreen.GetComponent<BoxCollider2D>().enabled = false;
            _xRayScreen.GetComponent<DragHandler>().isDragActive = false;
            _xRayScreen.GetComponent<DragHandler>().enabled = false;
            _timer.AddTimer(SecondPartAction, null, 0.5f);
        }

        private void SecondPartAction(object obj)
        {
            // Both hides and the fade run in parallel. When FadeInScreen is fully faded, it
            // deactivates the X-ray objects itself, so their slide-out may not finish visibly.
            _timer.AddTimer(SetXRayStartPosition, null, 0.01f, true);
            _timer.AddTimer(SetXRayScreenStartPosition, null, 0.01f, true);
            _timer.AddTimer (FadeInScreen, null, 0.01f, true);
        }

        public void ThirdPartPassed(bool data)
        {
            // Injection is finished: the X-ray character and injection target are hidden and the
            // cut line appears. ActivatePus later hides the cut line again.
            C_Audio.f_PlayOneShot(6);
            _xRayCharacter.SetActive(false);
            _targetForInjection.SetActive(false);
            _lineForCut.SetActive(true);
        }

        public void FourthPartPassed(bool data)
        {
            // Locks syringe and knife dragging. After 0.5 s, FourthPartAction starts the second
            // table's descent, which in turn chains into the third table.
            _syringe.transform.parent.GetComponent<SyringeDragComponent>().isDragActive = false;
            _knife.transform.parent.GetComponent<DragHandler>().isDragActive = false;
            _timer.AddTimer(FourthPartAction, null, 0.5f);
        }

        private void FourthPartAction(object obj)
        {
            _timer.AddTimer(SetSecondTableToStartPosition, null, 0.01f, true);
        }

        //нанесли спрей
        public void FifthPartPassed(bool data)
        {
            // Locks the spray and every tampon before the final 0.5 s delay.
            _spray.GetComponent<SprayDragComponent>().isDragActive = false;
            foreach (TamponComponent next in _tamponComponent)
            {
                next.GetComponent<DragHandler>().isDragActive = false;
            }
            _timer.AddTimer(FifthPartAction, null, 0.5f);
        }

        private void FifthPartAction(object obj)
        {
            // Advances progress and drops the third table; when the drop completes, it triggers
            // the closing fade.
            C_Audio.f_PlayOneShot(6);
            _timer.AddTimer(SetThirdTableToStartPosition, null, 0.01f, true);
            _progress.SetNextState();
        }

        /// <summary>
        /// Repeating step every 0.03 s. Each call moves the pus scale toward (x+0.1, y+0.1, 1) by
        /// at most Time.deltaTime*3. While the abscess x scale is positive, it narrows the abscess
        /// and lowers its alpha by 0.03, so from full opacity it is transparent after about 34
        /// calls. The loop ends only when the pus x scale reaches 1.
        /// </summary>
        private void ActivatePus(object obj)
        {
            _puse.transform.localScale = Vector3.MoveTowards(_puse.transform.localScale,
                new Vector3(_puse.transform.localScale.x + 0.1f,
                    _puse.transform.localScale.y + 0.1f, 1), Time.deltaTime * 3);
            if (_abscess.transform.localScale.x > 0)
            {
                ClearBin();
                if (_abscess.transform.localScale.x > 0)
                {
                    _abscess.transform.localScale = Vector3.MoveTowards(_abscess.transform.localScale,
                        new Vector3(_abscess.transform.localScale.x - 0.1f,
                            _abscess.transform.localScale.y, 1), Time.deltaTime * 2);
                    Color spriteColor = _abscess.GetComponent<SpriteRenderer>().color;
                    spriteColor.a -= 0.03f;
                    _abscess.GetComponent<SpriteRenderer>().color = spriteColor;
                }
            }
            else
            {
                ClearBin();
                _abscess.SetActive(false);
            }
            
            if (_puse.transform.localScale.x >= 1)
            {
                _abscess.SetActive(false);
                _timer.StopTimer(ActivatePus);
            }
        }

        //затемнение
        private void FadeInScreen(object obj)
        {
            // Used at two moments, told apart by whether the close-up is active. First, after the
            // X-ray: it shows DetailTooth, hides the X-ray objects and fades out toward the second
            // table. Second, after the third table: it hides the close-up and fades out toward the
            // ending.
            if (EffectController.FadeIn(_fadePanel))
            {
                _timer.StopTimer(FadeInScreen);
                if (!_detailTooth.activeInHierarchy)
                {
                    _detailTooth.SetActive(true);
                    _xRayCharacter.SetActive(false);
                    _xRay.SetActive(false);
                    _xRayScreen.SetActive(false);
                    
                    _timer.AddTimer (FadeOutScreen, null, 0.01f, true);
                }
                else
                {
                    _detailTooth.SetActive(false);
                    _timer.AddTimer (FadeOutScreenEnd, null, 0.01f, true);
                }
            }
        }
        private void FadeOutScreen(object obj)
        {
            if (EffectController.FadeOut(_fadePanel))
            {
                // Once fully faded out, waits 2 s before raising the second table.
                _timer.StopTimer(FadeOutScreen);
                _timer.AddTimer (ShowSecondTable, null, 2f);
            }
        }
        private void FadeOutScreenEnd(object obj)
        {
            if (EffectController.FadeOut(_fadePanel))
            {
                // Closing step: stops character animations, hides the flux and closes the mouth
                // after 1 s.
                _timer.StopTimer(FadeOutScreenEnd);
                _animController.StopPlayAnim();
                _flux.SetActive(false);
                _timer.AddTimer(CloseMouth, null, 1f);
            }
        }
        private void ShowSecondTable(object obj)
        {
            _timer.AddTimer(SetSecondTableToGamePosition, null, 0.01f, true);   
        }

        public void OnXrayClickedHandler()
        {
            // Only the first click acts. It moves the X-ray aside to its wait position and lowers
            // the screen, both at once.
            _xrayClickCount++;
            if (_xrayClickCount == 1)
            {
                C_Audio.f_PlayOneShot(35);
                _timer.AddTimer(SetXrayToWaitPosition, null, 0.01f, true);
                _timer.AddTimer(SetXrayScreenToGamePosition, null, 0.01f, true); 
            }
          
        }

        public override void DeactivateListeners(){}

        /// <summary>
        /// Called with a tool's object name, and the matching tool becomes usable. Most cases also
        /// call C_Audio.f_SetPeriod, and three also call f_Show with fixed index lists. An
        /// unmatched name does nothing.
        /// </summary>
        public override void SetToolUsage(string toolPhase)
        {
            switch (toolPhase)
            {
                case "Toothbrush_Gippo":
                    C_Audio.f_SetPeriod(12, 0.61f);
                    _toothbrush.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{1, 4, 7});
                    break;
                case "Syringe":
                    C_Audio.f_SetPeriod(12, 0.61f);
                    _syringe.IsUsable = true;
                    break;
                case "Knife":
                    _knife.IsUsable = true;
                    break;
                case "Tampon":
                    C_Audio.f_SetPeriod(38, 0.3f);
                    // The tampons become usable as a group, all at once.
                    foreach (TamponComponent next in _tamponComponent)
                    {
                        next.IsUsable = true;
                    }
                    break;
                case "Spray":
                    C_Audio.f_SetPeriod(37, 0.5f);
                    _sprayComponent.IsUsable = true;
                    break;
                case "Ultraviolettool":
                    C_Audio.f_SetPeriod(39, 1f);
                    _ultravioletComponent.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{0, 3, 9});
                    break;
                case "StoneTool":
                    C_Audio.f_SetPeriod(16, 0.34f);
                    _stoneComponent.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int>{2, 8, 10});
                    break;
            }
        }

        /// <summary>
        /// Starts the pus step. It hides the cut line, shows the pus, plays a sound and schedules
        /// the private ActivatePus(object) overload every 0.03 s until that overload stops itself.
        /// </summary>
        public void ActivatePus()
        {
            _lineForCut.SetActive(false);
            _puse.SetActive(true);
            _timer.AddTimer(ActivatePus, null, 0.03f, true);
            C_Audio.f_PlayOneShot(36);
        }
    }
    
}

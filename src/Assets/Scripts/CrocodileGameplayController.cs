/*
 * Runs the crocodile scene as a chain of timer callbacks: MakeFirstAction slides the first tool
 * table in, FirstPartPassed swaps it for the water-and-air tool, SecondPartPassed brings the
 * second table in, and ThirdPartPassed clears everything away and schedules CloseMouth. Each slide
 * is a callback registered on _timer as repeating. On every tick it moves the object one step
 * through GameObjectMover, and it stops its own timer once the mover reports arrival. Tool
 * references are resolved once in the constructor by hierarchy path, and SetToolUsage later
 * switches single tools on by phase name. MouthController separately keeps an open/closed flag for
 * an Animator and raises a static event.
 */
using UnityEngine;
using GameCore;
using GameCore.Managers;
using System;
using System.Collections.Generic;

namespace GameUI
{
    #region MouthController

    /// <summary>
    /// Keeps only an open/closed flag that MouthAction toggles; the Animator is touched only on the
    /// closing transition.
    /// </summary>
    public class MouthController
    {
        const string PLAY_ANIM = "Play";

        private bool _isMouthOpen;

        GameObject _openMouth;
        Animator _openMouthAnim;

        /// <summary>
        /// [mouth opened -> On]
        /// </summary>
        public static event Action<bool> mouthOpendEvent;

        /// <summary>
        /// Reads the Animator from the given parent itself, so the parent must carry one or
        /// CloseMouth fails when it calls SetInteger; the mouth starts closed.
        /// </summary>
        public MouthController(Transform parent)
        {
            _isMouthOpen = false;
            _openMouthAnim = parent.GetComponent<Animator>();
        }

        #region Mouth opening

        /// <summary>
        /// Only flips the flag; opening plays nothing on the Animator.
        /// </summary>
        void OpenMouth()
        {
            if (!_isMouthOpen)
            {
                _isMouthOpen = true;
            }
        }

        void CloseMouth()
        {
            if (_isMouthOpen)
            {
                _isMouthOpen = false;

                // Writes the same value to the Animator's "Play" integer on every close.
                _openMouthAnim.SetInteger(PLAY_ANIM, 2);
            }
        }

        public void MouthAction()
        {
            if (_isMouthOpen)
                CloseMouth();
            else
                OpenMouth();
        }

        void SetMouthScale()
        {

        }

        #endregion

        #region Toothbrush using

        /// <summary>
        /// The argument is ignored; each call raises mouthOpendEvent with true and does nothing
        /// when no handler is subscribed.
        /// </summary>
        public void ActivateDirt(object obj)
        {
            mouthOpendEvent?.Invoke(true);
        }

        #endregion

        #region Deactivate

        public void Deactivate()
        {

        }

        #endregion

    }

    #endregion

    #region CrocodileGameplayController

    public class CrocodileGameplayController : BaseGameplayController
    {
        GameObject _firstTable;
        GameObject _secondTable;
        GameObject _waterAndAirTool;
        GameObject _airTool;
        GameObject _zond;
        GameObject _laser;

        PincetComponent _pincet;
        BrushComponent _toothbrush;
        ZondComponent _zondComponent;
        BorMachineComponent _bormachine;
        PlombaToolComponent _plombaTool;
        LaserComponent _laserComponent;

        public CrocodileGameplayController() :base()
        {
        }

        #region Initialization

        /// <summary>
        /// Every Find below must succeed: Unity's Transform.Find returns null for a missing path,
        /// so a renamed child makes the following .gameObject or GetComponent call throw and leaves
        /// the controller half built.
        /// </summary>
        public CrocodileGameplayController(Transform gamePage) : base(gamePage)
        {
            _animal = new CrocodileController();
            _animal.Init(gamePage);

            _firstTable = gamePage.Find("Table_First").gameObject;
            _secondTable = gamePage.Find("Table_Second").gameObject;
            _waterAndAirTool = gamePage.Find("WaterAndAirTool").gameObject;
            _airTool = _waterAndAirTool.transform.Find("AirToolDragger/AirTool").gameObject;

            _pincet = _firstTable.transform.Find("Pincet").GetComponent<PincetComponent>();
            _toothbrush = _firstTable.transform.Find("Toothbrush").Find("ToothbrashPointer").GetComponent<BrushComponent>();
            _zond = _firstTable.transform.Find("Zond").gameObject;
            _zondComponent = _firstTable.transform.Find("Zond").Find("ZondPointer").GetComponent<ZondComponent>();

            _bormachine = _secondTable.transform.Find("Bormachine").Find("BorRotation").GetComponent<BorMachineComponent>();
            _plombaTool = _secondTable.transform.Find("PlombaTool/Spoon/Gel").GetComponent<PlombaToolComponent>();
            _laser = _secondTable.transform.Find("LaserTool").gameObject;
            _laserComponent = _secondTable.transform.Find("LaserTool").Find("LaserPoint").GetComponent<LaserComponent>();

            List<GameObject> objectsToSave = new List<GameObject>();
            objectsToSave.Add(_firstTable);
            objectsToSave.Add(_secondTable);
            objectsToSave.Add(_bin);
            objectsToSave.Add(_waterAndAirTool);

            SetObjectsToStartPositions(objectsToSave);
        }

        #endregion

        #region Basic actions

        /// <summary>
        /// Waits 0.8 seconds on a non-repeating timer before the first table sequence starts.
        /// </summary>
        protected override void MakeFirstAction()
        {
            _timer.AddTimer(ShowFirstTableTimerStarter, null, 0.8f, false);
        }

        /// <summary>
        /// Registers the brow, eye and body Animators of _largeCharacter with _animController,
        /// which StartPlayAnim and StopPlayAnim later drive together.
        /// </summary>
        void InitAnimations()
        {
            Animator browsAnim = _largeCharacter.transform.Find("Head/Brows").GetComponent<Animator>();
            Animator eyesAnim = _largeCharacter.transform.Find("Head/Eyes").GetComponent<Animator>();
            Animator bodyAnim = _largeCharacter.transform.Find("Body").GetComponent<Animator>();

            _animController.AddAnimators(browsAnim, eyesAnim, bodyAnim);
        }

        void ShowFirstTableTimerStarter(object obj)
        {
            InitAnimations();

            C_Audio.f_PlayOneShot(5); //Table sfx

            // Repeating 0.01-second timer: SetFirstTableToGamePosition runs until the table
            // arrives and then removes itself.
            _timer.AddTimer(SetFirstTableToGamePosition, null, 0.01f, true);
            _progress.SetNextState();
        }
 
        /// <summary>
        /// The table is activated on the first tick if needed. The character animations start only
        /// on the arrival tick, because this timer is stopped in the same branch, so they start
        /// once per slide-in.
        /// </summary>
        void SetFirstTableToGamePosition(object obj)
        {
            if (!_firstTable.activeInHierarchy)
                _firstTable.SetActive(true);

            if(_mover.ShowObjectBottomToTop(_firstTable.transform))
            {
                _animController.StartPlayAnim();
                _timer.StopTimer(SetFirstTableToGamePosition);
            }
        }
 
        /// <summary>
        /// Probe dragging is switched off on every tick before the table moves. The table is
        /// deactivated only after it reaches its hidden position, so it stays visible while sliding
        /// out.
        /// </summary>
        void SetFirstTableToStartPosition(object obj)
        {
            if (_zond.GetComponent<DragHandler>().isDragActive)
                _zond.GetComponent<DragHandler>().isDragActive = false;

            if (_mover.HideObjectTopToBottom(_firstTable.transform))
            {
                _timer.StopTimer(SetFirstTableToStartPosition);
                _firstTable.SetActive(false);
            }
        }

        void SetSecondTableToGamePosition(object obj)
        {
            if (!_secondTable.activeInHierarchy)
                _secondTable.SetActive(true);

            if (_mover.ShowObjectBottomToTop(_secondTable.transform))
            {
                _timer.StopTimer(SetSecondTableToGamePosition);
            }
        }

        /// <summary>
        /// Same pattern as the first table, with the laser's drag handler switched off instead.
        /// </summary>
        void SetSecondTableToStartPosition(object obj)
        {
            if (_laser.GetComponent<DragHandler>().isDragActive)
                _laser.GetComponent<DragHandler>().isDragActive = false;

            if (_mover.HideObjectTopToBottom(_secondTable.transform))
            {
                _timer.StopTimer(SetSecondTableToStartPosition);
                _secondTable.SetActive(false);
            }
        }

        /// <summary>
        /// The sound plays only on the tick that activates the object. On arrival the air tool
        /// dragger is enabled and progress advances one state, the second advance after the one
        /// taken when the first table appeared.
        /// </summary>
        void SetWaterAirToGamePosition(object obj)
        {
            if (!_waterAndAirTool.activeInHierarchy)
            {
                C_Audio.f_PlayOneShot(16, 0.0f);
                _waterAndAirTool.SetActive(true);
            }

            if (_mover.ShowObjectRightToLeft(_waterAndAirTool.transform))
            {
                _waterAndAirTool.transform.Find("AirToolDragger").GetComponent<AirToolDragComponent>().enabled = true;
                _progress.SetNextState();
                _timer.StopTimer(SetWaterAirToGamePosition);
            }
        }

        void SetWaterAirToStartPosition(object obj)
        {
            // Sets the air tool's sorting order again on every tick while the tool slides out.
            _airTool.GetComponent<SpriteRenderer>().sortingOrder = -18;

            if (_mover.HideObjectLeftToRight(_waterAndAirTool.transform))
            {
                _timer.StopTimer(SetWaterAirToStartPosition);
                _waterAndAirTool.SetActive(false);
            }
        }

        /// <summary>
        /// The bool is ignored. Drag is disabled on all three first-table tools at once, and the
        /// swap runs 0.5 seconds later.
        /// </summary>
        public void FirstPartPassed(bool data)
        {
            _toothbrush.transform.parent.GetComponent<DragHandler>().isDragActive = false;
            _pincet.GetComponent<PincetDragComponent>().isDragActive = false;
            _zond.GetComponent<DragHandler>().isDragActive = false;
            _timer.AddTimer(FirstPartAction, null, 0.5f, false);
        }

        void FirstPartAction(object obj)
        {
            C_Audio.f_PlayOneShot(6); //Table close sfx
            // These three repeating timers run side by side, so the first table and the bin leave
            // while the water-and-air tool comes in.
            _timer.AddTimer(SetFirstTableToStartPosition, null, 0.01f, true); 
            _timer.AddTimer(SetBinToStartPosition, null, 0.01f, true); 
            _timer.AddTimer(SetWaterAirToGamePosition, null, 0.01f, true);
            C_Audio.f_PlayOneShot(5, 0.3f); //Table open sfx
        }

        /// <summary>
        /// The bool is ignored; the second table comes in after 0.5 seconds, and no drag handlers
        /// are touched here.
        /// </summary>
        public void SecondPartPassed(bool data)
        {
            _timer.AddTimer(SecondPartAction, null, 0.5f, false);
        }

        void SecondPartAction(object obj)
        {
            // The loop started here keeps playing until ThirdPartPassed calls f_StopLoopVolume.
            C_Audio.f_SetLoopVolume(17, 0.21f); //Table open
            C_Audio.f_PlayLoopVolume();
            _timer.AddTimer(SetSecondTableToGamePosition, null, 0.01f, true);
        }

        /// <summary>
        /// The loop sound stops first, then drag is disabled on the Bormachine, laser and
        /// PlombaTool before the clean-up runs 0.5 seconds later.
        /// </summary>
        public void ThirdPartPassed(bool data)
        {
            C_Audio.f_StopLoopVolume();
            _bormachine.transform.parent.GetComponent<BormachineDragComponent>().isDragActive = false;
            _laser.GetComponent<LaserToolDragger>().isDragActive = false;
            _plombaTool.transform.parent.parent.GetComponent<PlombaToolDragComponent>().isDragActive = false;
            _timer.AddTimer(ThirdPartAction, null, 0.5f, false);
        }

        void ThirdPartAction(object obj)
        {
            C_Audio.f_PlayOneShot(6); //Table close sfx
            _timer.AddTimer(SetSecondTableToStartPosition, null, 0.01f, true);
            // The air tool goes back under the water-and-air tool with worldPositionStays false,
            // which keeps its local position values, so it slides out together with that parent.
            _airTool.transform.SetParent(_waterAndAirTool.transform, false);
            _timer.AddTimer(SetWaterAirToStartPosition, null, 0.01f, true);

            // Animations stop now, and CloseMouth runs once after one second while the tables are
            // still moving away.
            _animController.StopPlayAnim();
            _timer.AddTimer(CloseMouth, null, 1f, false);
        }

        #endregion

        #region Deactivate listeners

        /// <summary>
        /// Only the animal and progress listeners are released.
        /// </summary>
        public override void DeactivateListeners()
        {
            _animal.DeactivateListeners();
            _progress.DeactivateListeners();
        }

        #endregion

        #region Using tools

        /// <summary>
        /// Enables one tool by its phase name; a name not listed here changes nothing. Several
        /// phases also start a periodic sound or show a set of items through C_OutSides.
        /// </summary>
        public override void SetToolUsage (string toolPhase)
        {
            switch(toolPhase)
            {
                case "Toothbrush":
                    _toothbrush.IsUsable = true;
                    C_Audio.f_SetPeriod(12, 0.61f);
                    C_OutSides.mc_this.f_Show(new List<int> { 1, 3, 8 });
                    break;

                case "Pincet":
                    // Stops the periodic sound that the Toothbrush phase started.
                    C_Audio.f_StopPeriod();
                    _pincet.IsUsable = true;
                    break;

                case "Zond":
                    _zondComponent.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int> { 2, 6, 9 });
                    break;

                case "Bormachine":
                    _bormachine.IsUsable = true;
                    C_Audio.f_SetPeriod(18, 3.61f);
                    C_OutSides.mc_this.f_Show(new List<int> { 2, 6, 9 });
                    break;

                case "PlombaTool":
                    _plombaTool.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int> { 2, 6, 9 });
                    break;

                case "LaserTool":
                    C_Audio.f_SetPeriod(19, 1f);
                    _laserComponent.IsUsable = true;
                    C_OutSides.mc_this.f_Show(new List<int> { 2, 6, 9 });
                    break;

                // Only the AirTool child's component becomes usable; its dragger was already
                // enabled when the water-and-air tool arrived.
                case "AirToolDragger":
                    _airTool.GetComponent<AirToolComponent>().IsUsable = true;
                    break;
            }
        }

        #endregion
    }

    #endregion
}

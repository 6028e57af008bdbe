/*
 * Runs the shared scene timeline for the animal treatment screens through timer callbacks. The
 * constructor gathers the objects under the game page, and one second later a fade-out leads into
 * the chair zooming in. When the zoom is complete, the large character opens its mouth and
 * MakeFirstAction hands control to a subclass. CloseMouth reverses this: the chair zooms out,
 * volley and balloon effects play on the current page, the animal is healed and shown happy, and
 * after a fade the choose-level scene loads. The bin slides in and out through paired handlers
 * that cancel each other, and its collider is enabled only while the bin is fully shown.
 */
using System.Collections.Generic;
using GameApp;
using GameCore;
using GameCore.Managers;
using GameData;
using GameData.Enumerators;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace GameUI
{
    public class BaseGameplayController
    {
        protected BaseAnimalController _animal;
        protected GameObjectMover _mover;
        
        protected ITimerManager _timer;
        protected IPlayerProgressManager _progress;
        protected IAnimationController _animController;
        
        protected GameObject _bin;
        protected GameObject _victory;
        protected GameObject _background;
        protected GameObject _chair;
        protected GameObject _smallCharacter;
        protected GameObject _headSad;
        protected GameObject _headHappy;
        protected GameObject _largeCharacter;
        protected GameObject _binHolderPoint;

        private Collider2D _binCollider;
        
        private Transform _gamePage;
        protected Image _fadePanel;
        protected Camera _mainCamera;
        
        private Transform _workTable; 

        /// <summary>
        /// Chair scale when zoomed out; ScaleOutChair moves toward it and ends once x is at or
        /// below 0.71.
        /// </summary>
        private Vector3 _chairScale = new Vector3(0.7f, 0.7f, 1f);
        /// <summary>
        /// Zoomed-in chair position; ScaleInChair overwrites it for the lion scene.
        /// </summary>
        private Vector3 _chairGamePosition = new Vector3(0.12f, -4.5f, 1f);
        private Vector3 _backgroundScaleOut = new Vector3(1f, 1f, 1f);
        private Vector3 _workTableGamePosition = new Vector3(0, -3.85f, 1f);
        private Vector3 _workTableStartPosition = new Vector3(0, -7f, 1f);

        protected bool m_isBinShow = false;
        
        public BaseGameplayController() { }

        /// <summary>
        /// Requires the game page to contain Background, Bin (with a BoxCollider2D and
        /// HolderPoint), Chair with SmallCharacter, HeadSad and HeadFun, LargeCharacter, Victory
        /// and WorkTable; if a child is missing, the constructor throws here.
        /// </summary>
        public BaseGameplayController(Transform gamePage)
        {
            _gamePage = gamePage;
            _timer = Game.Instance.GetManager<ITimerManager>();
            _fadePanel = GameObject.Find("Canvas/FadePanel").GetComponent<Image>();
            _mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            _background = _gamePage.transform.Find("Background").gameObject;
            _mover = new GameObjectMover();
            _bin = gamePage.Find("Bin").gameObject;
            _binCollider = _bin.GetComponent<BoxCollider2D>();
            // The bin starts unable to collide; SetBinToGamePosition enables the collider only
            // after the slide-in finishes.
            _binCollider.enabled = false;
            _binHolderPoint = _bin.transform.Find("HolderPoint").gameObject;
            _chair = gamePage.Find("Chair").gameObject;
            _smallCharacter = _chair.transform.Find("SmallCharacter").gameObject;
            _smallCharacter.SetActive(true);
            _headSad = _smallCharacter.transform.Find("HeadSad").gameObject;
            _headHappy = _smallCharacter.transform.Find("HeadFun").gameObject;
            _largeCharacter = _gamePage.transform.Find("LargeCharacter").gameObject;
            _largeCharacter.SetActive(false);
            _victory = gamePage.Find("Victory").gameObject;
            _victory.SetActive(false);
            _workTable = gamePage.Find("WorkTable");
            _progress = Game.Instance.GetManager<IPlayerProgressManager>();
            
            _animController = new BaseAnimationController();
            // First step of the timeline: the fade-out begins 1 s after construction.
            _timer.AddTimer(MakeFadeOut, null, 1f);
        }

        protected void StartZoomInMotion(object obj)
        {
            C_Audio.f_PlayOneShot(3, 0.34f);
            _timer.AddTimer(ScaleInChair, null, 0.01f, true);
        }

        protected void StartZoomOutMotion(object obj)
        {
            C_Audio.f_PlayOneShot(4, 0.34f);
            _timer.AddTimer(ScaleOutChair, null, 0.01f, true);
        }

        protected void SetCamEffect(object obj)
        {
            if (EffectController.ZoomIn(_mainCamera, _background, 4.5f))
            {

                _timer.StopTimer(SetCamEffect);
            }
        }

        /// <summary>
        /// Polled zoom-in. Scale moves at 2 units/s toward 2 (1.8 in the lion scene) and position
        /// at 4.43 units/s (5.08 for the lion). The work table eases by Lerp, so it only approaches
        /// its target. The step ends when scale x exceeds the target minus 0.02, for example above
        /// 1.98; the scale then snaps to the exact value and the mouth opens 1 s later.
        /// </summary>
        protected void ScaleInChair(object obj)
        {
            float scale = 2f;
            float chairSpeed = 4.43f;
            if (GameSceneManager.me_currentGameScene == GameScene.LION_SCENE)
            {
                scale = 1.8f;
                _chairGamePosition = new Vector3(0.12f, -3.5f, 1f);
                chairSpeed = 5.08f;
            }
            _chair.transform.localScale = Vector3.MoveTowards(_chair.transform.localScale, Vector3.one * scale,
                Time.deltaTime * 2f);

            _chair.transform.localPosition = Vector3.MoveTowards(_chair.transform.localPosition, _chairGamePosition,
                Time.deltaTime * chairSpeed);

            _workTable.localPosition = Vector3.Lerp(_workTable.localPosition, _workTableGamePosition,
                Time.deltaTime * 2f);
            if (_chair.transform.localScale.x > scale - 0.02f)
            {
                _chair.transform.localScale = new Vector3(scale,scale,1f);

                _timer.StopTimer(ScaleInChair);
                _timer.AddTimer(OpenMouth, null, 1f);
                f_PlayMouthOpen();
            }
        }

        /// <summary>
        /// Plays the mouth-open sound for the current animal scene; any other scene plays nothing.
        /// </summary>
        private void f_PlayMouthOpen()
        {
            if (GameSceneManager.me_currentGameScene == GameScene.CROCODILE_SCENE)
            {
                C_Audio.f_PlayOneShot(15, 0.3f);
            }
            else if (GameSceneManager.me_currentGameScene == GameScene.LION_SCENE)
            {
                C_Audio.f_PlayOneShot(23, 0.55f);
            }
            else if (GameSceneManager.me_currentGameScene == GameScene.HIPPO_SCENE)
            {
                C_Audio.f_PlayOneShot(32, 0.8f);
            }
            else if (GameSceneManager.me_currentGameScene == GameScene.GORILLA_SCENE)
            {
                C_Audio.f_PlayOneShot(40, 0.55f);
            }
        }

        /// <summary>
        /// Polled zoom-out toward scale 0.7 and the origin. At the end it plays the volley once
        /// immediately and again at 6 s, starts balloons at 3 s and runs SetHappy at 1 s. The
        /// current UI page must implement IGamepageFunctionality, otherwise the cast yields null
        /// and the call throws.
        /// </summary>
        protected void ScaleOutChair(object obj)
        {
            _chair.transform.localScale = Vector3.MoveTowards(_chair.transform.localScale, _chairScale,
                Time.deltaTime * 2f);

            _chair.transform.localPosition = Vector3.MoveTowards(_chair.transform.localPosition, Vector3.zero, Time.deltaTime * 4.43f);
            
            _workTable.localPosition = Vector3.Lerp(_workTable.localPosition, _workTableStartPosition,
                Time.deltaTime * 2f);
            if (_chair.transform.localScale.x <= 0.71f)
            {
                IGamepageFunctionality page = GameApp.Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
                page.PlayVolleyEffect();
                _timer.AddTimer(PlayVolleyEffect, null, 6f);
                _timer.AddTimer(StartBalloonMotion, null, 3f);
                
                _timer.StopTimer(ScaleOutChair);
                _timer.AddTimer(SetHappy, null, 1f);
            }
        }

        private void StartBalloonMotion(object obj)
        {
            IGamepageFunctionality page = GameApp.Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
            page.StartBalloonEffect();
        }

        private void PlayVolleyEffect(object obj)
        {
            IGamepageFunctionality page = GameApp.Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
            page.PlayVolleyEffect();
        }

        /// <summary>
        /// Heals the chosen animal, swaps to the happy head, cancels a pending FinishAnimation and
        /// starts the fade back to the menu 9 s later.
        /// </summary>
        private void SetHappy(object obj)
        {
            Game.Instance.GetManager<IPlayerManager>().HealAnimal();
            _headHappy.SetActive(true);
            _headSad.SetActive(false);
            _timer.StopTimer(FinishAnimation);
            _timer.AddTimer(MakeFade, null, 9f);
        }

        private void MakeFade(object obj)
        {
            _timer.AddTimer(FadeAction, null, 0.01f, true);
        }

        /// <summary>
        /// Polled fade to black; when it completes, the choose-level scene loads through
        /// SetChooseMenu.
        /// </summary>
        private void FadeAction(object obj)
        {
            if (EffectController.FadeIn(_fadePanel))
            {
                _timer.StopTimer(FadeAction);
                SetChooseMenu(null);
            }
        }

        private void MakeFadeOut(object obj)
        {
            _timer.AddTimer(FadeOutAction, null, 0.01f, true);
        }

        /// <summary>
        /// Once the panel is clear, waits 2 s before starting the zoom-in.
        /// </summary>
        private void FadeOutAction(object obj)
        {
            if (EffectController.FadeOut(_fadePanel))
            {

                _timer.StopTimer(FadeOutAction);
                _timer.AddTimer(StartZoomInMotion, null, 2f);
            }
        }

        protected void StartEyeMotion(object obj)
        {
            _animal.PlayRandomAnimation();
        }

        /// <summary>
        /// Swaps the small seated character for the large one, then lets the subclass start its
        /// first step.
        /// </summary>
        protected void OpenMouth(object obj)
        {
            _largeCharacter.SetActive(true);
            _smallCharacter.SetActive(false);
            MakeFirstAction();
        }

        protected virtual void MakeFirstAction()
        {
            
        }

        /// <summary>
        /// Reverse of OpenMouth: stops the eye-motion timer, plays the animal's sound after 0.44 s
        /// and zooms out after 2 s.
        /// </summary>
        protected void CloseMouth(object obj)
        {
            _smallCharacter.SetActive(true);
            _largeCharacter.SetActive(false);
            _timer.StopTimer(StartEyeMotion);
            _timer.AddTimer(StartZoomOutMotion, null, 2f);
            _timer.AddTimer(f_Kaif, null, 0.44f);
        }

        /// <summary>
        /// Sound index 22 is the default, used for the crocodile scene and for any scene not
        /// listed.
        /// </summary>
        private void f_Kaif(object obj)
        {
            int soundIndex = 22;
            if (GameSceneManager.me_currentGameScene == GameScene.LION_SCENE)
            {
                soundIndex = 27;
            }else if (GameSceneManager.me_currentGameScene == GameScene.GORILLA_SCENE)
            {
                soundIndex = 41;
            }else if (GameSceneManager.me_currentGameScene == GameScene.HIPPO_SCENE)
            {
                soundIndex = 33;
            }
				
            C_Audio.f_PlayOneShot(soundIndex);
        }

        /// <summary>
        /// Listeners are detached and all timers cleared before loading, so no callback touches
        /// this page's objects afterwards.
        /// </summary>
        protected void SetChooseMenu(object obj)
        {
            DeactivateListeners();
            _timer.StopAllTimers();
            Game.Instance.GetManager<ISceneManager>().StartLoadingNewScene(GameScene._1_CHOOSE_LEVEL);
        }

        /// <summary>
        /// Puts each object at the position PositionHolder stores for its name, then hides it.
        /// </summary>
        protected void SetObjectsToStartPositions(List<GameObject> obj)
        {
            foreach (GameObject go in obj)
            {
                go.transform.localPosition = PositionHolder.GetGameObjectPositions(go.name, true);
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Polled slide-in: the first tick activates the bin and plays its sound, and later ticks
        /// only move it. The collider is enabled once the mover reports arrival.
        /// </summary>
        protected void SetBinToGamePosition(object obj)
        {
            if(!_bin.activeInHierarchy)
            {
                _bin.SetActive(true);
                C_Audio.f_PlayOneShot(29, 0f);
            }

            if (_mover.ShowObjectLeftToRight(_bin.transform))
            {
                _timer.StopTimer(SetBinToGamePosition);
                _binCollider.enabled = true;
            }
        }

        /// <summary>
        /// Polled slide-out. An enabled collider marks the first tick, and disabling it at once
        /// also stops drops during the slide.
        /// </summary>
        protected void SetBinToStartPosition(object obj)
        {
            if (_binCollider.enabled)
            {
                _binCollider.enabled = false;
                C_Audio.f_PlayOneShot(30, 0f);
            }

            if (_mover.HideObjectRightToLeft(_bin.transform))
            {
                _timer.StopTimer(SetBinToStartPosition);
                _bin.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the victory object for 1 s; SetHappy cancels a pending hide.
        /// </summary>
        public void PlaySeccessAnimation(bool data)
        {
            _victory.SetActive(true);
            _timer.AddTimer(FinishAnimation, null, 1f);
        }

        protected void FinishAnimation(object obj)
        {
            _victory.SetActive(false);
        }

        /// <summary>
        /// Each bin handler stops the opposite motion before starting its own, so the two polled
        /// timers never move the bin at the same time.
        /// </summary>
        public void ToolToTreshEventHandler(bool data)
        {
            _timer.StopTimer(SetBinToStartPosition);
            _timer.AddTimer(SetBinToGamePosition, null, 0.01f, true);
        }

        public void ToolIsTreshedEventHandler(bool data)
        {
             _timer.StopTimer(SetBinToGamePosition);
             _timer.AddTimer(SetBinToStartPosition, null, 0.01f, true);
        }

        /// <summary>
        /// Hides every grandchild of the bin (the children of each bin child), then resets the
        /// holder data in BinComponent.
        /// </summary>
        protected void ClearBin()
        {
            for (int i = 0; i < _bin.transform.childCount; i++)
            {
                var transform = _bin.transform.GetChild(i);
                for (int j = 0; j < transform.childCount; j++)
                {
                    transform.GetChild(j).gameObject.SetActive(false);
                }
            }

            _bin.GetComponent<BinComponent>().ClearBinHolderPositionData();
        }

        public virtual void DeactivateListeners()
        {
            _animal.DeactivateListeners();
        }

        /// <summary>
        /// Points the pupils and the progress manager at the same object; _animal must already be
        /// set.
        /// </summary>
        public void SetPupilTarget(GameObject obj)
        {
            _animal.SetTargetForPupils(obj);
            _progress.SetTargetObject(obj);
        }

        public virtual void SetToolUsage(string toolPhase)
        {
        }
    }
}

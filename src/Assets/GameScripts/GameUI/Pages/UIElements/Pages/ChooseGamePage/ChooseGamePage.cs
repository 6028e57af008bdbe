/*
 * Drives the animal selection screen. Init wires up the menu, the room characters, the door and
 * the camera, then parks the camera at the right edge of the room. Show fades the panel out, and
 * after a short delay Update pans the camera left along an animation curve; animal picks and
 * background dragging are enabled only when the pan ends. Picking an animal records it with the
 * player manager, walks that animal's character with the camera following, triggers the door
 * twice, fades in and loads the animal's scene, while the back button fades in and loads the main
 * menu. Most steps are chained through timer callbacks, so the StopAllTimers calls cancel whatever
 * is still pending.
 */
using System.Collections.Generic;
using System.Linq;
using GameApp;
using GameCore;
using GameCore.Managers;
using GameCore.Model;
using GameData.Enumerators;
using Main;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class ChooseGamePage : IUIElement, IChooseGamePage, IButtonHandler, ICameraFollowFunctionality
    {
        private GameObject _selfPage;
        private GameObject _lionChar;
        private GameObject _crocoChar;
        private GameObject _gippoChar;
        private GameObject _monkeyChar;
    
        private Animator _crocodileWalkAnimation;
        private Animator _lionWalkAnimation;
        private Animator _gippoWalkAnimation;
        private Animator _gorillaWalkAnimation;
        private Animator _doorAnimation;
        private const string DOOR_ACTION_TRIGGER = "DoorAction";
        private const string CHARACTER_ANIMATION_TRIGGER = "isWalk";
        
        private List<GameButton> _gameButtons;
        private CameraFollow _follow;
        private ITimerManager _timer;
        private ISceneManager _scene;
        
        /// <summary>
        /// Gate for ButtonClickHandler: set true in Init so no animal can be picked during the
        /// intro pan, cleared when the pan reaches x &lt;= 0.1, and set true again by the first
        /// pick so later clicks are ignored.
        /// </summary>
        private bool _isLevelChoosed;
        /// <summary>
        /// Camera x where the intro pan starts; it is also the divisor that normalises the pan
        /// position before the speed curve is sampled.
        /// </summary>
        private float _maxCamPoint;
        private bool _isAbleToFollow;
        
        private GameScene _sceneToLoad;
        private Camera _camera;
        /// <summary>
        /// Speed profile for the intro pan, read from the CameraMotionHelper on the main camera and
        /// sampled at the camera's x as a fraction of _maxCamPoint.
        /// </summary>
        private AnimationCurve _curve;
        private CameraDrag _backgroundScroller;
        private Image _fadePanel;

        /// <summary>
        /// Base speed of the intro pan in units per second, scaled each frame by the curve value.
        /// </summary>
        private float _speed = 8f;
        private Coroutine _coroutine;
        /// <summary>
        /// Set by StartCameraMotion and polled each frame in Update; cleared when the pan finishes.
        /// </summary>
        private bool _isStartMotionActive;

        public void Init()
        {
            var canvas = GameObject.Find("Canvas");
            _selfPage = canvas.transform.Find("ChooseLevelMenu").gameObject;
            _gameButtons = new List<GameButton>();
            // Only the back button is registered here, so ExecuteButton can resolve only that
            // object.
            _gameButtons.Add(new GameButton(_selfPage.transform.Find("BackButton").gameObject, x => OnBackButtonClickEventHandler(x)));
            _timer = Game.Instance.GetManager<ITimerManager>();
            _scene = Game.Instance.GetManager<ISceneManager>();
            var room = GameObject.Find("Game/BackgroundHolder/Room").transform;
            _doorAnimation = room.Find("Door").GetComponent<Animator>();
            _backgroundScroller = Camera.main.GetComponent<CameraDrag>();
            // Dragging stays off until the intro pan completes in StartMotionFollow.
            _backgroundScroller.IsDragable = false;
            var leftBlockPoint = room.Find("LeftBlockPoint");
            var rightBlockPoint = room.Find("RightBlockPoint");
            _fadePanel = _selfPage.transform.Find("FadePanel").GetComponent<Image>();
            
            // Walking animators and still characters all start hidden; StartWalk shows only the
            // chosen walker.
            _crocodileWalkAnimation = room.Find("Characters/CrocodileWalk").GetComponent<Animator>();
            _crocodileWalkAnimation.gameObject.SetActive(false);
            
            _lionWalkAnimation = room.Find("Characters/LionWalk").GetComponent<Animator>();
            _lionWalkAnimation.gameObject.SetActive(false);
            
            _gippoWalkAnimation = room.Find("Characters/GippoWalk").GetComponent<Animator>();
            _gippoWalkAnimation.gameObject.SetActive(false);
            
            _gorillaWalkAnimation = room.Find("Characters/GorillaWalk").GetComponent<Animator>();
            _gorillaWalkAnimation.gameObject.SetActive(false);

            _lionChar = room.Find("Characters/Lion").gameObject;
            _lionChar.SetActive(false);
            _crocoChar = room.Find("Characters/Crocodile").gameObject;
            _crocoChar.SetActive(false);
            _gippoChar = room.Find("Characters/Gippo").gameObject;
            _gippoChar.SetActive(false);
            _monkeyChar = room.Find("Characters/Gorilla").gameObject;
            _monkeyChar.SetActive(false);
            
            _camera = Camera.main;
            _curve = _camera.gameObject.GetComponent<CameraMotionHelper>().curve;
            
            // Pan start point: the sum of the two block points' x minus a 0.2 margin. For example,
            // block points at -3 and 12 give 8.8.
            _maxCamPoint = rightBlockPoint.position.x + leftBlockPoint.position.x - 0.2f;
            _follow = new CameraFollow(_camera.transform, _maxCamPoint, _timer);
            
            _isLevelChoosed = true;
            _camera.transform.position = new Vector3( _maxCamPoint, _camera.transform.position.y,
                _camera.transform.position.z);
        }

        /// <summary>
        /// CameraFollow is updated first each frame, then the intro pan advances while it is
        /// active.
        /// </summary>
        public void Update()
        {
            _follow.UpdateFollow();

            if (_isStartMotionActive)
            {
                StartMotionFollow();
            }
        }

        public void Show()
        {
            _selfPage.SetActive(true);
            // Starts fade-out polling: MakeFadeOut is registered with a 0.01 s interval and the
            // repeat flag, and it removes its own timer once the fade reports completion.
            _timer.AddTimer(MakeFadeOut, null, 0.01f, true);
        }
        
        /// <summary>
        /// Shows the animal queue through C_AnimalSelected on the object tagged "qw", and only when
        /// such an object exists and the current scene is the choose-level scene.
        /// </summary>
        private void SetAnimlsToQueue()
        {
            GameObject animalQueue = GameObject.FindGameObjectWithTag("qw");
            if (animalQueue != null)
                if (GameSceneManager.me_currentGameScene == GameData.Enumerators.GameScene._1_CHOOSE_LEVEL)
                    GameObject.FindGameObjectWithTag("qw").GetComponent<C_AnimalSelected>().f_Show();
        }
        
        private void ActivateAnimal(AnimalTypes type)
        {
            switch (type)
            {
                case AnimalTypes.CROCODILE:
                    _crocoChar.SetActive(true);
                    break;
                case AnimalTypes.LION:
                    _lionChar.SetActive(true);
                    break;
                case AnimalTypes.GIPPO:
                    _gippoChar.SetActive(true);
                    break;
                case AnimalTypes.GORILLA:
                    _monkeyChar.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        #region Rules
        /// <summary>
        /// Disposes the CameraFollow created in Init and hides the page.
        /// </summary>
        public void Hide()
        {
            _follow.Dispose();
            _selfPage.SetActive(false);
        }

        /// <summary>
        /// Polled during Show. Once EffectController.FadeOut returns true, it schedules the pan 0.3
        /// s later, stops its own timer so the fade is not run again, and shows the animal queue.
        /// </summary>
        private void MakeFadeOut(object obj)
        {
            if (EffectController.FadeOut(_fadePanel))
            {
                _timer.AddTimer(StartCameraMotion, null, 0.3f);
                _timer.StopTimer(MakeFadeOut);
                SetAnimlsToQueue();
            }
        }

        /// <summary>
        /// Polled fade to black after a walk; when it is done it schedules StartScene 0.5 s later
        /// and stops the camera following the walker.
        /// </summary>
        private void MakeFadeIn(object obj)
        {
            if (EffectController.FadeIn(_fadePanel))
            {
                _timer.StopTimer(MakeFadeIn);
                _timer.AddTimer(StartScene, null, 0.5f);
                _follow.StopFollow();
            }
        }

        private void StartCameraMotion(object obj)
        {
            _isStartMotionActive = true;
        }

        /// <summary>
        /// Runs each frame of the intro pan. The curve is sampled at x / _maxCamPoint, because the
        /// percentage is multiplied by 100 and then divided again. With _maxCamPoint 8.8 and the
        /// camera at 4.4, the step is deltaTime * 8 * curve(0.5). The target is x = -2.8, but the
        /// pan ends as soon as x reaches 0.1 or less, which unlocks animal picks and background
        /// dragging.
        /// </summary>
        private void StartMotionFollow()
        {
            var percentage = _camera.transform.position.x * 100 / _maxCamPoint;
            _camera.transform.position = Vector3.MoveTowards(_camera.transform.position, 
                new Vector3(-2.8f, _camera.transform.position.y, _camera.transform.position.z),
                Time.deltaTime * _speed * _curve.Evaluate(percentage / 100));

            if (_camera.transform.position.x <= 0.1f)
            {
                _isStartMotionActive = false;
                _isLevelChoosed = false;
                _backgroundScroller.IsDragable = true;
            }
        }

        #endregion
        
        #region Controller

        /// <summary>
        /// Every animal handler uses the same order: cancel pending timers (intro fade or pan
        /// callbacks), start the walk sequence, then store the scene that StartScene loads after
        /// the walk and fade.
        /// </summary>
        private void OnCrocodileButtonClickEventHandler(GameObject button)
        {
            _timer.StopAllTimers();
            StartWalk(_crocodileWalkAnimation, button);
            _sceneToLoad = GameScene.CROCODILE_SCENE;
        }

        private void OnLionButtonClickEventHandler(GameObject button)
        {
            _timer.StopAllTimers();
            StartWalk(_lionWalkAnimation, button);
            _sceneToLoad = GameScene.LION_SCENE;
            
        }

        private void OnGippoButtonClickEventHandler(GameObject button)
        {
            _timer.StopAllTimers();
            StartWalk(_gippoWalkAnimation, button);
            _sceneToLoad = GameScene.HIPPO_SCENE;
        }

        private void OnGorillaButtonClickEventHandler(GameObject button)
        {
            _timer.StopAllTimers();
            StartWalk(_gorillaWalkAnimation, button);
            _sceneToLoad = GameScene.GORILLA_SCENE;
        }
        #endregion
        
        #region  Back Button
        /// <summary>
        /// Cancels pending timers and waits 1 s before starting the fade to black. It runs whether
        /// or not an animal was picked, so clicking it during a walk cancels the walk's timers.
        /// </summary>
        private void OnBackButtonClickEventHandler(object obj)
        {
            _timer.StopAllTimers();
            _timer.AddTimer(StartFadeBackFadeIn, null, 1f);
        }

        private void StartFadeBackFadeIn(object obj)
        {
            _timer.AddTimer(MakeBackFadeIn, null, 0.01f, true);
        }

        /// <summary>
        /// Polled fade for the back path. Once it is done, all timers are cleared first and only
        /// then is StartMainScene added, so the scene load survives the StopAllTimers call.
        /// </summary>
        private void MakeBackFadeIn(object obj)
        {
            if (EffectController.FadeIn(_fadePanel))
            {
                DisableCoroutine();
                _timer.StopAllTimers();
                _timer.StopTimer(MakeBackFadeIn);
                _timer.AddTimer(StartMainScene, null, 1f);
                _follow.StopFollow();
            }
        }

        private void StartMainScene(object obj)
        {
            _scene.StartLoadingNewScene(GameScene._0_MAIN_MENU);
        }
        #endregion

        #region  Walkin Rules

        /// <summary>
        /// Stops any coroutine and all timers before loading, so no callback from this page fires
        /// while the new scene loads.
        /// </summary>
        private void StartScene(object obj)
        {
            DisableCoroutine();
            _timer.StopAllTimers();
            _scene.StartLoadingNewScene(_sceneToLoad);
        }
        
        /// <summary>
        /// obj[0] is the sound index passed by StartWalk; each call plays that sound and fires the
        /// door trigger again.
        /// </summary>
        private void OpenDoor(object[] obj)
        {
            C_Audio.f_PlayOneShot((int)obj[0]);
            _doorAnimation.SetTrigger(DOOR_ACTION_TRIGGER);
        }

        /// <summary>
        /// Walk timeline from the click: the camera follows the walker at once, the door trigger
        /// fires with sound 1 at 4 s and with sound 2 at 6 s, and the fade to black starts at 6.5
        /// s.
        /// </summary>
        private void StartWalk(Animator anim, GameObject button )
        {
            _follow.Follow(anim.transform);
            button.SetActive(false);
            anim.gameObject.SetActive(true);
            anim.SetTrigger(CHARACTER_ANIMATION_TRIGGER);
            _timer.AddTimer(OpenDoor, new object[]{1}, 4f);
            _timer.AddTimer(OpenDoor, new object[] {2} , 6f);
            _timer.AddTimer(StartFadeIn, null, 6.5f);
        }

        private void StartFadeIn(object obj)
        {
            _timer.AddTimer(MakeFadeIn, null, 0.01f, true);
        }

        #endregion

        /// <summary>
        /// Entry point for an animal pick. The guard and the immediate reset to true let only one
        /// pick through per visit, and none before the intro pan ends. The choice is stored with
        /// IPlayerManager before the walk starts; a type not listed is stored but starts no walk.
        /// </summary>
        public void ButtonClickHandler(AnimalTypes type, GameObject button)
        {
            if (_isLevelChoosed)
                return;
            _isLevelChoosed = true;
            DisableCoroutine();
            
            Game.Instance.GetManager<IPlayerManager>().ChooseAnimal(type);
            switch (type)
            {
                case AnimalTypes.CROCODILE:
                    C_Audio.f_PlayOneShot(0);
                    OnCrocodileButtonClickEventHandler(button);
                    break;
                case AnimalTypes.LION:
                    C_Audio.f_PlayOneShot(0);
                    OnLionButtonClickEventHandler(button);
                    break;
                case AnimalTypes.GIPPO:
                    C_Audio.f_PlayOneShot(0);
                    OnGippoButtonClickEventHandler(button);
                    break;
                case AnimalTypes.GORILLA:
                    C_Audio.f_PlayOneShot(0);
                    OnGorillaButtonClickEventHandler(button);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the GameButton that wraps the given object. The object must be one registered in
        /// Init, otherwise FirstOrDefault yields null and Execute throws a NullReferenceException.
        /// </summary>
        public void ExecuteButton(GameObject button, System.Object data)
        {
            _gameButtons.FirstOrDefault(x => x.GetObject() == button).Execute(data);
        }
        
        public void SwitchFollowPossibility()
        {
            _follow.FollowSwitcher();
        }
        
        /// <summary>
        /// Stops _coroutine through the GameApplication on the "Application" object and clears the
        /// field, so later calls do nothing.
        /// </summary>
        private void DisableCoroutine()
        {
            if (_coroutine != null)
            {
                GameObject.Find("Application").GetComponent<GameApplication>().StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }

        /// <summary>
        /// Both following queries delegate to the CameraFollow created in Init.
        /// </summary>
        public bool IsFollowing()
        {
            return _follow.GetMovableStatus();
        }

        public bool IsScrollingNow()
        {
            return _follow.IsScrollingNow();
        }
    }
}

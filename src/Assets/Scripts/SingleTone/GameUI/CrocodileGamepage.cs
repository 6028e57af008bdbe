/*
 * Game page for the crocodile level. Init registers the back button, creates a
 * CrocodileGameplayController from the Game object, hides the effect object and caches three
 * particle components. The other public methods either forward events from the rest of the game to
 * that controller or play sound and particle effects. PhaseEnded is gated by isReadyToChangeState:
 * SetReadyToChangeState opens the gate and each handled phase closes it again, so only one phase
 * change is processed per opening. Volley effects chain extra bursts through delayed timer
 * callbacks.
 */
using GameCore.Managers;
using GameCore.Model;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GameData.Enumerators;

namespace GameUI
{
    public class CrocodileGamepage : IUIElement, IButtonHandler, IGamepageFunctionality
    {
        private BaseGameplayController _gamePlay;
        private Transform _gamePage;
        private List<GameButton> _gameButtons;
        private bool isReadyToChangeState;

        private GameObject _effect;
        private C_Particle _congratulationParticles;
        private C_Particle _congratulationParticles1;
        private C_Particle _congratulationParticles2;

        public CrocodileGamepage()
        {
        }

        public void Init()
        {
            GameObject canvas = GameObject.Find("Canvas");
            GameObject game = GameObject.Find("Game");

            //Buttons
            _gameButtons = new List<GameButton>();
            // Registered with its handler so ExecuteButton can find it by object identity.
            GameObject backButton = game.transform.Find("BackButtonHolder/but_Back").gameObject;
            _gameButtons.Add(new GameButton(backButton, (x) =>
            {
                OnBackButtonClickEventHandler(x);
            }));



            _gamePage = GameObject.Find("Game").transform;
            // The controller builds itself from the children of this same Game transform.
            _gamePlay = new CrocodileGameplayController(_gamePage);

            _effect = _gamePage.Find("Effect").gameObject;
            // The effect object starts hidden; StopEffect hides it again.
            _effect.SetActive(false);

            _congratulationParticles = _gamePage.Find("Particle").GetComponent<C_Particle>();
            _congratulationParticles1 = _gamePage.Find("Particle1").GetComponent<C_Particle>();
            _congratulationParticles2 = _gamePage.Find("Particle2").GetComponent<C_Particle>();
        }

        public void Update()
        {
        }

        public void Show()
        {

        }

        public void Hide()
        {

        }

        /// <summary>
        /// Listeners are deactivated first. Then the level-choice scene is requested and every
        /// timer is stopped through the timer manager.
        /// </summary>
        private void OnBackButtonClickEventHandler(object data)
        {
            _gamePlay.DeactivateListeners();
            GameApp.Game.Instance.GetManager<ISceneManager>().StartLoadingNewScene(GameScene._1_CHOOSE_LEVEL);
            GameApp.Game.Instance.GetManager<ITimerManager>().StopAllTimers();
        }

        /// <summary>
        /// Plays the click sound, then runs the GameButton whose object is the clicked one. For a
        /// button that was never registered, FirstOrDefault returns null and the Execute call
        /// throws, so only registered buttons may be passed in.
        /// </summary>
        public void ExecuteButton(GameObject button, object data)
        {
            C_Audio.f_PlayOneShot(11);
            _gameButtons.FirstOrDefault(x => x.GetObject() == button).Execute(data);

        }

        public void PlayerProgressUpdated(bool value)
        {
        }

        /// <summary>
        /// Does nothing unless SetReadyToChangeState(true) came first. Phases 1 to 3 go to the
        /// matching PartPassed method, and any other number, for example 7, goes to
        /// FirstPartPassed.
        /// </summary>
        public void PhaseEnded(int phaseNum)
        {
            if (!isReadyToChangeState)
            {
                return;
            }

            switch (phaseNum)
            {
                case 1:
                {
                    ((CrocodileGameplayController) _gamePlay).FirstPartPassed(true);
                    isReadyToChangeState = false;
                    break;
                }
                case 2:
                {
                    ((CrocodileGameplayController) _gamePlay).SecondPartPassed(true);
                    isReadyToChangeState = false;
                    break;
                }
                case 3:
                {
                    ((CrocodileGameplayController) _gamePlay).ThirdPartPassed(true);
                    isReadyToChangeState = false;
                    break;
                }
                default:
                {
                    ((CrocodileGameplayController) _gamePlay).FirstPartPassed(true);
                    isReadyToChangeState = false;
                    break;
                }
            }

        }

        public void SetReadyToChangeState(bool value)
        {
            isReadyToChangeState = value;
        }

        /// <summary>
        /// true forwards to ToolToTreshEventHandler and false to ToolIsTreshedEventHandler, passing
        /// the flag through unchanged.
        /// </summary>
        public void BinControll(bool value)
        {

            if (value)
            {
                _gamePlay.ToolToTreshEventHandler(value);
            }
            else
            {
                _gamePlay.ToolIsTreshedEventHandler(value);
            }

        }

        /// <summary>
        /// The same object is given both to the gameplay controller and to the player progress
        /// manager.
        /// </summary>
        public void SetPupilsTarget(GameObject obj)
        {
            _gamePlay.SetPupilTarget(obj);
            GameApp.Game.Instance.GetManager<IPlayerProgressManager>().SetTargetObject(obj);
        }

        public void SetToolUsage(string toolPhase)
        {
            _gamePlay.SetToolUsage(toolPhase);
        }

        public void PlayEffect(Vector3 animPos)
        {

            C_Audio.f_PlayOneShotHelper();
            _congratulationParticles.ActivParticle(animPos, 0);
        }

        public void PlayLevelFinishedEffect()
        {
            C_Audio.f_PlayOneShot(8);
            _congratulationParticles.DoneLevel();
        }

        /// <summary>
        /// Three staggered bursts: the main particle fires now, the second after 0.3 seconds and
        /// the third after 0.6 seconds, each with its own sound.
        /// </summary>
        public void PlayVolleyEffect()
        {
            C_Audio.f_PlayOneShot(8);
            _congratulationParticles.VolleyAction();

            GameApp.Game.Instance.GetManager<ITimerManager>().AddTimer(EffectDeley, new object[] { _congratulationParticles1 }, 0.3f, false);
            GameApp.Game.Instance.GetManager<ITimerManager>().AddTimer(EffectDeley, new object[] { _congratulationParticles2 }, 0.6f, false);
        }

        public void StartBalloonEffect()
        {
            C_Audio.f_PlayOneShot(13, 0);
            _congratulationParticles.StartBalloonEffect();
        }

        /// <summary>
        /// Timer callback that expects the particle as the first element of the array given to
        /// AddTimer.
        /// </summary>
        private void EffectDeley(object[] obj)
        {
            C_Particle particle = obj[0] as C_Particle;

            particle.VolleyAction();
            C_Audio.f_PlayOneShot(8);
        }

        private void StopEffect(object obj)
        {
            _effect.SetActive(false);
        }
    }
}

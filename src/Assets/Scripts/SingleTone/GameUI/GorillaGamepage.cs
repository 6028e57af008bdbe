/*
 * Gorilla level page. Init locates the Game hierarchy by name, creates a GorillaGameplayController
 * for it, registers the back button and caches three congratulation particle systems. The other
 * methods forward UI and gameplay callbacks to that controller, to the progress manager and to
 * C_Audio slots. Phase progress works as a handshake: SetReadyToChangeState arms a flag, and the
 * next PhaseEnded consumes it. Init must run before any other call, since every member it assigns
 * starts out null.
 */
using System.Collections.Generic;
using System.Linq;
using GameApp;
using GameCore;
using GameCore.Managers;
using GameCore.Model;
using GameData.Enumerators;
using UnityEngine;

namespace GameUI
{
    class GorillaGamepage : IUIElement, IGamepageFunctionality, IButtonHandler, IBreckets
    {
        private GorillaGameplayController _gamePlay;
        private Transform _gamePage;
        private List<GameButton> _gameButtons;
        private bool isReadyToChangeState;
        private GameObject _effect;
        private C_Particle _congratulationParticles;
        private C_Particle _congratulationParticles1;
        private C_Particle _congratulationParticles2;

        public void Init()
        {
            var canvas = GameObject.Find("Canvas");
            var gamePage = GameObject.Find("Game");
            _gameButtons = new List<GameButton>();

            var backButton = gamePage.transform.Find("BackButtonHolder").Find("BackButton").gameObject;

            // ExecuteButton looks up handlers by GameObject identity, so only objects registered
            // here can be executed.
            _gameButtons.Add(new GameButton(backButton, x => OnBackButtonClickEventHandler(x)));

            _gamePage = GameObject.Find("Game").transform;
            _gamePlay = new GorillaGameplayController(_gamePage);

            _effect = _gamePage.Find("Effect").gameObject;
            _effect.SetActive(false);

            _congratulationParticles = _gamePage.Find("Particle").GetComponent<C_Particle>();
            _congratulationParticles1 = _gamePage.Find("Particle1").GetComponent<C_Particle>();
            _congratulationParticles2 = _gamePage.Find("Particle2").GetComponent<C_Particle>();
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void Update()
        {
        }

        private void OnBackButtonClickEventHandler(object data)
        {
            // Listeners are detached before the scene change, and StopAllTimers then discards
            // pending callbacks such as the delayed volleys.
            _gamePlay.DeactivateListeners();
            Game.Instance.GetManager<ISceneManager>().StartLoadingNewScene(GameScene._1_CHOOSE_LEVEL);
            Game.Instance.GetManager<ITimerManager>().StopAllTimers();
        }

        public void PlayerProgressUpdated(bool value)
        {
        }

        public void PhaseEnded(int phaseNum)
        {
            // Without an armed flag the call is ignored. Each branch disarms it, so a repeated
            // PhaseEnded does nothing until SetReadyToChangeState(true) is called again. Phase 2
            // calls SecondPartPassed(true), while 0, 4 or any other unlisted number falls back to
            // FirstPartPassed(true).
            if (!isReadyToChangeState) return;

            switch (phaseNum)
            {
                case 1:
                    _gamePlay.FirstPartPassed(true);
                    isReadyToChangeState = false;
                    break;
                case 2:
                    _gamePlay.SecondPartPassed(true);
                    isReadyToChangeState = false;
                    break;
                case 3:
                    _gamePlay.ThirdPartPassed(true);
                    isReadyToChangeState = false;
                    break;
                default:
                    _gamePlay.FirstPartPassed(true);
                    isReadyToChangeState = false;
                    break;
            }
        }

        public void SetReadyToChangeState(bool value)
        {
            isReadyToChangeState = value;
        }

        public void BinControll(bool value)
        {
            // The flag picks the controller handler and is passed on unchanged: true goes to
            // ToolToTreshEventHandler and false to ToolIsTreshedEventHandler.
            if (value)
            {
                _gamePlay.ToolToTreshEventHandler(value);
            }
            else
            {
                _gamePlay.ToolIsTreshedEventHandler(value);
            }
        }

        public void SetPupilsTarget(GameObject obj)
        {
            _gamePlay.SetPupilTarget(obj);

            // The same object also becomes the progress manager's target, so the controller and
            // the manager point at one object.
            Game.Instance.GetManager<IPlayerProgressManager>().SetTargetObject(obj);
        }

        public void ExecuteButton(GameObject button, object data)
        {
            // Slot 11 plays for any button routed here. For a button not registered in Init,
            // FirstOrDefault returns null and the Execute call throws NullReferenceException.
            C_Audio.f_PlayOneShot(11); //11 - звук кнопки назад

            _gameButtons.FirstOrDefault(x => x.GetObject() == button)
                .Execute(data);
        }

        public void SetBrecket(int num, bool side)
        {
            _gamePlay.SetBrecket(num, side);
        }

        public void SetToolUsage(string toolPhase)
        {
            _gamePlay.SetToolUsage(toolPhase);
        }

        public void PlayEffect(Vector3 animPos)
        {
            // Slot 42 plays on au_sound together with the particle burst at the given position.
            C_Audio.f_PlayOneShot(42);
            _congratulationParticles.ActivParticle(animPos, 0f);
        }

        public void PlayLevelFinishedEffect()
        {
            C_Audio.f_PlayOneShot(8);
            _congratulationParticles.DoneLevel();
        }

        public void PlayVolleyEffect()
        {
            _congratulationParticles.VolleyAction();
            // The first volley fires now with no sound. The other two follow 0.3 s and 0.6 s later
            // through EffectDeley, each with slot 8.
            Game.Instance.GetManager<ITimerManager>().AddTimer(EffectDeley, new object[] { _congratulationParticles1 }, 0.3f);
            Game.Instance.GetManager<ITimerManager>().AddTimer(EffectDeley, new object[] { _congratulationParticles2 }, 0.6f);
        }

        public void StartBalloonEffect()
        {
            // Goes through the queued au_sound2 path with zero delay, so the slot 13 sound still
            // waits for any earlier queued shot to finish.
            C_Audio.f_PlayOneShot(13, 0f);
            _congratulationParticles.StartBalloonEffect();
        }
		
		private void EffectDeley(object[] obj)
        {
            C_Audio.f_PlayOneShot(8);
            var particle = obj[0] as C_Particle;
            particle.VolleyAction();
        }

        private void StopEffect(object obj)
        {
            _effect.SetActive(false);
        }
    }
}

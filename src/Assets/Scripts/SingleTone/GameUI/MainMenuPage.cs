/*
 * Main menu page. Init finds the menu buttons and a fade panel under fixed paths and registers
 * click handlers, and Show activates the page and fades the panel out. Pressing play hides the
 * play button and swaps the fade-out for a fade-in. Once the panel is fully faded in, the page
 * waits 0.5 s and loads the choose-level scene. Each fade runs as a 0.01 s timer that stops itself
 * when EffectController reports the fade is complete.
 */
using GameApp;
using GameCore;
using GameCore.Managers;
using GameCore.Model;
using GameData.Enumerators;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class MainMenuPage : IUIElement, IButtonHandler
    {
        private GameObject _selfPage;
        private Image _fadePanel;
        private const string MARKET_URL = "market://details?q=pname:com.mycopmany.myapp/";
        private const string SITE_URL = "http://www.studio.example/";
        private ITimerManager _timer;

        private List<GameButton> _buttons;

        public void Init()
        {
            _selfPage = GameObject.Find("Game");
            _buttons = new List<GameButton>();

            var playButton = _selfPage.transform.Find("Background/DantistButton").gameObject;
            var musicButton = _selfPage.transform.Find("Background/UI/SoundButton").gameObject;
            var siteButton = _selfPage.transform.Find("Background/UI/SiteButton").gameObject;
            var marketButton = _selfPage.transform.Find("Background/UI/MarketButton").gameObject;
            var exitButton = _selfPage.transform.Find("Background/UI/ExitButton").gameObject;
            // Looked up from the scene root rather than from _selfPage, so the panel must sit at
            // exactly this path under Canvas.
            _fadePanel = GameObject.Find("Canvas/MainMenuPage/FadePanel").GetComponent<Image>();

            _buttons.Add(new GameButton(playButton, x => OnPlayButtonClickEventHandler(x)));
            _buttons.Add(new GameButton(siteButton, x => OnSiteButtonClickEventHandler(x)));
            _buttons.Add(new GameButton(marketButton, x => OnMarketButtonClickEventHandler(x)));
            _buttons.Add(new GameButton(exitButton, x => OnExitButtonClickEventHandler(x)));

            _timer = Game.Instance.GetManager<ITimerManager>();
        }

        public void Update()
        {
        }

        public void Show()
        {
            _selfPage.SetActive(true);
            // Added with its last argument true, then stopped by MakeFadeOut once FadeOut returns
            // true.
            _timer.AddTimer(MakeFadeOut, null, 0.01f, true);
        }

        private void MakeFadeOut(object obj)
        {
            if (EffectController.FadeOut(_fadePanel))
            {
                _timer.StopTimer(MakeFadeOut);
            }
        }

        private void MakeFadeIn(object obj)
        {
            if (EffectController.FadeIn(_fadePanel))
            {
                _timer.StopTimer(MakeFadeIn);
                // The repeating fade-in is stopped first, so the scene change is scheduled exactly
                // once.
                _timer.AddTimer(ChangeScene, null, 0.5f);
            }
        }

        private void ChangeScene(object obj)
        {
            Game.Instance.GetManager<ISceneManager>().StartLoadingNewScene(GameScene._1_CHOOSE_LEVEL);
        }

        public void Hide()
        {
            _selfPage.SetActive(false);
        }

        private void OnPlayButtonClickEventHandler(object obj)
        {
            // Finds the button by object name, which must match the DantistButton used in Init;
            // deactivating it blocks a second press.
            _buttons.FirstOrDefault(x => x.GetObject().name == "DantistButton")
                .GetObject().SetActive(false);

            // The fade-out may still be running, and stopping it keeps two timers from driving the
            // panel in opposite directions.
            _timer.StopTimer(MakeFadeOut);
            _timer.AddTimer(MakeFadeIn, null, 0.01f, true);
        }

        private void OnSiteButtonClickEventHandler(object obj)
        {
            Application.OpenURL(SITE_URL);
        }

        private void OnMarketButtonClickEventHandler(object obj)
        {
            Application.OpenURL(MARKET_URL);
        }

        private void OnExitButtonClickEventHandler(object obj)
        {
            Application.Quit();
        }

        private void SetAdsBunner(GameObject ads)
        {
            // Width is fixed at 1000, and height is a tenth of the screen height by integer
            // division, so 1080 gives 108. The Vector3's z is dropped when it converts to the
            // Vector2 sizeDelta.
            ads.GetComponent<RectTransform>().sizeDelta = new Vector3(1000, Screen.height / 10, 0);
        }

        public void ExecuteButton(GameObject button, object data)
        {
            _buttons.FirstOrDefault(x => x.GetObject() == button)
                .Execute(data);
        }
    }
}

/*
 * Checks the state just after start-up, then checks that the timer manager's StopTimer stops every
 * timer registered with one handler.
 */
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using GameUI;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Dentist.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheMainMenuShowsAndItsPanelFadesOut()
        {
            GameHost host = Play.NewGame();

            Assert.True(host.Said("scene _0_MAIN_MENU"));
            Assert.Equal(GameScene._0_MAIN_MENU, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            Assert.IsType<MainMenuPage>(Game.Instance.GetManager<IUIManager>().GetCurrentPage());
            // An alpha at or below 0 means the fade panel has finished within Play.NewGame's 1.5
            // second wait.
            Assert.True(GameObject.Find("Canvas/MainMenuPage/FadePanel").GetComponent<Image>().color.a <= 0f);
            Assert.True(host.Said("sound 1_chooseLevel"));
            Assert.True(host.Command("wait soon"));
        }

        [Fact]
        public void StopTimerStopsEveryTimerOfItsHandler()
        {
            GameHost host = Play.NewGame();
            ITimerManager timer = Game.Instance.GetManager<ITimerManager>();
            int calls = 0;
            OnTimerHandler count = x => calls++;
            // Both timers share one handler with a 0.01 delay. StopTimer given that handler must
            // stop both, so waiting 0.5 seconds, far past the delay, counts no calls.
            timer.AddTimer(count, null, 0.01f, true);
            timer.AddTimer(count, null, 0.01f, true);
            timer.StopTimer(count);
            host.Wait(0.5f);
            Assert.Equal(0, calls);
        }
    }
}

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
            Assert.True(GameObject.Find("Canvas/MainMenuPage/FadePanel").GetComponent<Image>().color.a <= 0f);
            Assert.True(host.Said("sound 1_chooseLevel"));
        }
    }
}

/*
 * Drives the main menu and the room where animals queue, using GameHost to click objects by
 * hierarchy path, advance simulated time and record output as text lines such as "url ...", "sound
 * ...", "scene ..." and "quit". Most tests start from the shared Play helpers. They check those
 * lines together with live state: the current scene and UI page, which objects exist, and the
 * camera's position.
 */
using System.Linq;
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using GameUI;
using Host;
using UnityEngine;
using Xunit;

namespace Dentist.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// These names build queue button paths through Play.QueueButton. Their order matters
        /// because ChoosingAnAnimalWalksItInAndLoadsItsScene indexes its scene and music arrays by
        /// the same position.
        /// </summary>
        private static readonly string[] Animals = { "Crocodile", "Lion", "Gippo", "Gorilla" };

        [Fact]
        public void SiteMarketAndExitButtonsOpenTheirUrlsAndQuit()
        {
            GameHost host = Play.NewGame();

            host.Click("Game/Background/UI/SiteButton");
            host.Click("Game/Background/UI/MarketButton");
            host.Click("Game/Background/UI/ExitButton");

            // The filter drops every other recorded line. Only the order of the two url lines and
            // the quit is compared, so sound or log lines between the clicks cannot break the
            // match.
            Assert.Equal(new[] { "url http://www.studio.example/", "url market://details?q=pname:com.mycopmany.myapp/", "quit" },
                host.Lines.Where(x => x.StartsWith("url ") || x == "quit"));
        }

        [Fact]
        public void PlayButtonLeadsToTheRoomWhereTwoAnimalsWait()
        {
            GameHost host = Play.NewGame();

            host.Click("Game/Background/DantistButton");
            // The play button is already gone right after the click, before any time has passed.
            Assert.Null(GameObject.Find("Game/Background/DantistButton"));
            // Seven simulated seconds is the same wait Play.ToChooseLevel uses before it checks
            // the scene.
            host.Wait(7f);

            Assert.True(host.Said("scene _1_CHOOSE_LEVEL"));
            Assert.IsType<ChooseGamePage>(Game.Instance.GetManager<IUIManager>().GetCurrentPage());
            // Exactly two of the four queue buttons exist in the first room. Play.ToTreatment
            // relies on the others appearing only after trips back to the menu.
            Assert.Equal(2, Animals.Count(x => GameObject.Find(Play.QueueButton(x)) != null));
            Assert.True(Camera.main.transform.position.x <= 0.1f);
        }

        [Fact]
        public void PlayPressedDuringTheOpeningFadeStillLoadsTheRoom()
        {
            // A bare host skips Play.NewGame's 1.5 second wait, so the click at 0.3 seconds lands
            // while the opening fade is still running.
            var host = new GameHost();
            host.Start();
            host.Wait(0.3f);

            host.Click("Game/Background/DantistButton");
            // The 15 second wait is longer than the usual 7, leaving room for a load that starts
            // late.
            host.Wait(15f);

            Assert.True(host.Said("scene _1_CHOOSE_LEVEL"));
        }

        [Fact]
        public void ChoosingAnAnimalWalksItInAndLoadsItsScene()
        {
            GameHost host = Play.ToChooseLevel();
            // FindIndex returns the first queue button present. With Crocodile and Gorilla in the
            // first room it is 0, which selects CROCODILE_SCENE and 2_MusicCroco below.
            int shown = System.Array.FindIndex(Animals, x => GameObject.Find(Play.QueueButton(x)) != null);
            GameScene[] scenes = { GameScene.CROCODILE_SCENE, GameScene.LION_SCENE, GameScene.HIPPO_SCENE, GameScene.GORILLA_SCENE };
            string[] music = { "2_MusicCroco", "3_MusicLion", "4_MusicHippo", "5_MusicGorila" };

            Animator door = GameObject.Find("Game/BackgroundHolder/Room/Door").GetComponent<Animator>();

            host.Click(Play.QueueButton(Animals[shown]));
            // The click swaps in the walking character object at once, with no wait.
            Assert.True(GameObject.Find("Game/BackgroundHolder/Room/Characters/" + Animals[shown] + "Walk") != null);
            host.Wait(10f);

            // The filter keeps sound lines that contain an underscore but drops music tracks and
            // the menu's chooseLevel sound. The first three remaining sounds must be select, door
            // open and door close, in that order.
            Assert.Equal(new[] { "sound 0_selectAnimal", "sound 1_DoorOpen", "sound 2_DoorClose" },
                host.Lines.Where(x => x.StartsWith("sound ") && x.Contains("_") && !x.Contains("Music") && !x.Contains("chooseLevel")).Take(3));
            // Triggers lists the trigger names set on the door, so the door is triggered exactly
            // twice.
            Assert.Equal(new[] { "DoorAction", "DoorAction" }, door.Triggers);
            Assert.Equal(scenes[shown], Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            // The latest Dummy log line must be the interstitial show, so loading the animal's
            // scene shows one.
            Assert.Equal("log Dummy <> InterstitialShow", host.Lines.Last(x => x.StartsWith("log Dummy")));
            // The last music line is the chosen animal's track, which shows the menu music was
            // replaced.
            Assert.Equal("sound " + music[shown], host.Lines.Last(x => x.Contains("Music") || x.Contains("chooseLevel")));
        }

        [Fact]
        public void BackButtonReturnsToAMainMenuThatWorksAgain()
        {
            GameHost host = Play.ToChooseLevel();

            host.Click("Canvas/ChooseLevelMenu/BackButton");
            // Four seconds is the same wait Play.ToTreatment uses after pressing Back.
            host.Wait(4f);
            Assert.Equal(GameScene._0_MAIN_MENU, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            Assert.IsType<MainMenuPage>(Game.Instance.GetManager<IUIManager>().GetCurrentPage());

            host.Click("Game/Background/UI/SiteButton");
            host.Click("Game/Background/DantistButton");
            host.Wait(3f);

            Assert.True(host.Said("url http://www.studio.example/"));
            // Two room scene lines, one for each entry, show that the second play click loaded the
            // room again.
            Assert.Equal(2, host.Lines.Count(x => x == "scene _1_CHOOSE_LEVEL"));
            Assert.DoesNotContain(host.Lines, x => x.StartsWith("error"));
        }

        [Fact]
        public void DraggingTheRoomScrollsTheCameraBetweenTheBlockPoints()
        {
            GameHost host = Play.ToChooseLevel();
            float start = Camera.main.transform.position.x;

            // Pressing on the left block point and dragging toward -30 moves the camera right by
            // more than one unit.
            host.Press("Game/BackgroundHolder/Room/LeftBlockPoint");
            host.MoveTo(-30f, 0f);
            host.Wait(2f);
            host.Release();
            float right = Camera.main.transform.position.x;
            Assert.True(right > start + 1f);
            // RightCamPoint is read as a child of the camera, and its x must stay at or below 25.
            Assert.True(Camera.main.transform.Find("RightCamPoint").position.x <= 25f);

            host.Press("Game/BackgroundHolder/Room/RightBlockPoint");
            host.MoveTo(60f, 0f);
            host.Wait(3f);
            host.Release();
            // Dragging the other way from the right block point moves the camera back left, and
            // LeftCamPoint stays at or above -10.
            Assert.True(Camera.main.transform.position.x < right);
            Assert.True(Camera.main.transform.Find("LeftCamPoint").position.x >= -10f);
        }
    }
}

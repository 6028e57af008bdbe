using System.Linq;
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dentist.Tests
{
    /// <summary>The ways into the game that the tests share: a new game, the room, a patient's scene.</summary>
    public static class Play
    {
        public static GameHost NewGame()
        {
            // Each test builds its own host, but Game.Instance is static and shared, so the
            // assembly disables parallel runs.
            var host = new GameHost();
            host.Start();
            // 1.5 seconds is past the opening fade.
            host.Wait(1.5f);
            return host;
        }

        /// <summary>From the main menu's play button to the room, after its intro move.</summary>
        public static GameHost ToChooseLevel(GameHost host = null)
        {
            // Without a host a new game is started. With one, play continues from where it is.
            host = host ?? NewGame();
            Assert.True(host.Click("Game/Background/DantistButton"));
            host.Wait(7f);
            Assert.Equal(GameScene._1_CHOOSE_LEVEL, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            return host;
        }

        /// <summary>A patient's scene, reached as a child reaches it: by its button in the room's queue, after
        /// the walk in, the chair's zoom and the first table's rise. The crocodile and the gorilla wait in the first
        /// room; each trip to the main menu and back brings another animal into the queue (the lion after one
        /// trip, the hippo after two).</summary>
        public static GameHost ToTreatment(string animal, GameScene scene, GameHost host = null)
        {
            host = ToChooseLevel(host);
            string button = QueueButton(animal);
            // At most two trips are allowed, which is what the hippo needs. A third trip fails the
            // test.
            for (int trip = 0; GameObject.Find(button) == null; trip++)
            {
                Assert.True(trip < 2, animal + " never comes into the queue");
                Assert.True(host.Click("Canvas/ChooseLevelMenu/BackButton"));
                host.Wait(4f);
                ToChooseLevel(host);
            }
            Assert.True(host.Click(button));
            // 17 seconds covers the walk in, the chair's zoom and the first table's rise.
            host.Wait(17f);
            Assert.Equal(scene, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            return host;
        }

        /// <summary>The animal's button in the room's queue (Crocodile, Lion, Gippo, Gorilla).</summary>
        public static string QueueButton(string animal)
        {
            return "Game/BackgroundHolder/Room/Queue/" + animal + "Button";
        }

        public static GamePhases Phase()
        {
            return Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState();
        }

        public static bool Said(this GameHost host, string line)
        {
            // This is an exact match against a whole line, not a substring.
            return host.Lines.Contains(line);
        }
    }
}

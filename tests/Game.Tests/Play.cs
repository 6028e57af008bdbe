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
            var host = new GameHost();
            host.Start();
            host.Wait(1.5f);
            return host;
        }

        /// <summary>From the main menu's play button to the room, after its intro move.</summary>
        public static GameHost ToChooseLevel()
        {
            GameHost host = NewGame();
            Assert.True(host.Click("Game/Background/DantistButton"));
            host.Wait(7f);
            Assert.Equal(GameScene._1_CHOOSE_LEVEL, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            return host;
        }

        /// <summary>A patient's scene, as the room loads it once the animal is chosen, after the chair zooms in
        /// and the first table rises.</summary>
        public static GameHost ToTreatment(AnimalTypes animal, GameScene scene)
        {
            GameHost host = ToChooseLevel();
            Game.Instance.GetManager<IPlayerManager>().ChooseAnimal(animal);
            Game.Instance.GetManager<ISceneManager>().StartLoadingNewScene(scene);
            host.Wait(10f);
            Assert.Equal(scene, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            return host;
        }

        public static GamePhases Phase()
        {
            return Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState();
        }

        public static bool Said(this GameHost host, string line)
        {
            return host.Lines.Contains(line);
        }
    }
}

/*
 * Entry object that builds the Game once: the first Awake keeps its GameObject across scene loads,
 * creates Game (which sets Game.Instance and initialises the scene and player managers) and
 * subscribes the scene manager's handler to SceneManager.sceneLoaded, while any later copy
 * destroys itself. Update then forwards every frame to Game.Instance.Update.
 */
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Main
{
    /// <summary>
    /// Точка входа: объект "Application" первой сцены
    /// </summary>
    public class GameApplication : MonoBehaviour
    {
        private static GameApplication _instance;

        public GameScene startedScene;

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
                var game = new Game();
                SceneManager.sceneLoaded += game.GetManager<GameSceneManager>().SceneLoadedEventHandler;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Update()
        {
            Game.Instance.Update();
        }
    }
}

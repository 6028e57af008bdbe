/*
 * Maps each GameScene to an app state and switches the game's state when a scene finishes loading.
 * Scenes load by enum member name, so these names must match the scene names. On load the name is
 * parsed back to the enum and recorded, ads and music run, and the matching state is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameData.Enumerators;
using Main;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace GameCore.Managers
{
	public class GameSceneManager : IManager, ISceneManager
	{
		
		
		public bool IsInited { get; set; }
		GameScene currentGameScene;
		/// <summary>
		/// Static copy of the last loaded scene, readable without a manager instance.
		/// </summary>
		public static GameScene me_currentGameScene;

		private IDictionary<GameScene, IAppState> _gameLevels = new Dictionary<GameScene, IAppState>();

		public void Init()
		{
			AddScene(GameScene._0_MAIN_MENU, new MainMenuState());
			AddScene(GameScene._1_CHOOSE_LEVEL, new ChooseGameState());
			AddScene(GameScene.CROCODILE_SCENE, new CrocodileGameState());
			AddScene(GameScene.HIPPO_SCENE, new GippoGameState());
			AddScene(GameScene.LION_SCENE, new LionGameState());
			AddScene(GameScene.GORILLA_SCENE, new GorillaGameState());

			IsInited = true;
		}

		private void AddScene(GameScene sceneType, IAppState state)
		{
			// A repeated key is ignored, so the first state registered for a scene is kept.
			if (!_gameLevels.ContainsKey(sceneType))
			{
				_gameLevels.Add(sceneType, state);
			}
		}

		public void Update()
		{

		}

		public void StartLoadingNewScene(GameScene scene)
		{
			SceneManager.LoadScene(scene.ToString());
		}

		public void SceneLoadedEventHandler(Scene scene, LoadSceneMode mode)
		{
            try
            {
                var loadedScene = (GameScene)Enum.Parse(typeof(GameScene), scene.name);
                currentGameScene = loadedScene;
                me_currentGameScene = loadedScene;
                if (me_currentGameScene != GameScene._1_CHOOSE_LEVEL)
                {
                    // The interstitial is shown for every loaded scene except the level-choice
                    // scene.
                    YManager.InterstitialShow();
                }
                C_Audio.f_PlayMusic(currentGameScene);
                // Covers a load event that arrives before Init has registered the states.
                if (_gameLevels.Count == 0)
                {
                    Init();
                }
                if (_gameLevels != null && _gameLevels.Count != 0)
                {
                    var state = _gameLevels.FirstOrDefault(x => x.Key == loadedScene)
                        .Value;
                    GameApp.Game.Instance.SetState(state);
                }
                else
                {
                    GameApp.Game.Instance.SetState(new MainMenuState());
                }
            }
            catch (Exception e)
            {
                
                // A scene name that is not a GameScene member makes Enum.Parse throw. The state
                // then comes from the startedScene of the GameApplication on the "Application"
                // object.
                GameApp.Game.Instance.SetState(StateSceneConverter.ConvertSceneToState(GameObject.Find("Application").GetComponent<GameApplication>().startedScene));
            }
            
            
		}

		public GameScene GetCurrentScene()
		{
			return currentGameScene;
		}

		public void Deactivate()
		{
			
		}
	}
}

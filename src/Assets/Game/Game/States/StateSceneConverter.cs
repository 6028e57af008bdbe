/*
 * Maps a GameScene to the IAppState whose managers Game.SetState installs; HIPPO_SCENE gives
 * GippoGameState, and _0_MAIN_MENU, like any value not listed, falls through default to
 * MainMenuState.
 */
using GameData.Enumerators;

namespace GameCore.Managers
{
    public static class StateSceneConverter
    {
        public static IAppState ConvertSceneToState(GameScene scene)
        {
            switch (scene)
            {
                case GameScene._1_CHOOSE_LEVEL:
                    return new ChooseGameState();
                case GameScene.CROCODILE_SCENE:
                    return new CrocodileGameState();
                case GameScene.HIPPO_SCENE:
                    return new GippoGameState();
                case GameScene.LION_SCENE:
                    return new LionGameState();
                case GameScene.GORILLA_SCENE:
                    return new GorillaGameState();
                default:
                    return new MainMenuState();
            }
        }
    }
}

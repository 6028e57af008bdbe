/*
 * Starts loading a GameScene and reports which scene is current.
 */
using GameData.Enumerators;

namespace GameCore.Managers
{
    public interface ISceneManager
    {
        void StartLoadingNewScene(GameScene scene);

        GameScene GetCurrentScene();
    }
}

using System.Collections.Generic;
using System.Linq;
using GameCore.Managers;

namespace GameApp
{
    /// <summary>
    /// Игра: хранит менеджеры текущего состояния и менеджеры, которые живут между состояниями
    /// </summary>
    public class Game
    {
        public static Game Instance { get; private set; }

        /// <summary>
        /// Менеджеры сцены и игрока живут всё время игры
        /// </summary>
        private List<IManager> _commonManagers;

        /// <summary>
        /// Менеджеры текущего состояния, в порядке инициализации
        /// </summary>
        private List<IManager> _stateManagers;

        public Game()
        {
            Instance = this;
            _commonManagers = new List<IManager> { new GameSceneManager(), new PlayerManager() };
            _stateManagers = new List<IManager>();
            foreach (var manager in _commonManagers)
            {
                manager.Init();
            }
        }

        public void SetState(IAppState state)
        {
            foreach (var manager in _stateManagers)
            {
                manager.Deactivate();
            }
            // все менеджеры регистрируются до инициализации: страницы спрашивают их в конструкторах
            _stateManagers = state.CreateManagers();
            foreach (var manager in _stateManagers)
            {
                manager.Init();
            }
        }

        public T GetManager<T>()
        {
            return (T)_commonManagers.Concat(_stateManagers).FirstOrDefault(x => x is T);
        }

        public void Update()
        {
            foreach (var manager in _commonManagers.Concat(_stateManagers).ToList())
            {
                manager.Update();
            }
        }
    }
}

using UnityEngine;
using GameData;
using GamePhases = GameData.Enumerators.GamePhases;

namespace GameCore.Managers
{
    /// <summary>
    /// Существует для того, чтобы были общие поля для всех игровых менеджеров и общие методы, можно было сократить код.
    /// </summary>
    public class BaseGameplayManager
    {
        /// <summary>
        /// Текущая игровая фаза
        /// </summary>
        protected int _currentGamePhase;

        /// <summary>
        /// Ссылка на менеджер процесса игрока
        /// </summary>
        protected IPlayerProgressManager _progress;

        /// <summary>
        /// Игровые фазы текущей патологии
        /// </summary>
        protected GamePhases[] _gamePhases;

        public BaseGameplayManager()
        {

        }

        public bool IsInited { get; set; }

        public void Update()
        {

        }

        /// <summary>
        /// Говорит, какая фаза сейчас должна проходить.
        /// </summary>
        /// <returns>
        /// Нужная игровая фаза, если массив выходит за пределы или ничего не найдено, возвращает первую фазу
        /// </returns>
        public GamePhases GetCurrentGameState()
        {
            // _gamePhases must be filled by the subclass Init before this call. An index past the
            // end falls back to the first phase.
            if (_currentGamePhase < _gamePhases.Length)
            {
                return _gamePhases[_currentGamePhase];
            }
            return _gamePhases[0];
        }

        /// <summary>
        /// Устанавливает следующую игровую фазу
        /// </summary>
        protected void SetNextGamePhase()
        {
            // The index stops at the last entry, so extra calls after the final phase leave it
            // there.
            if (_currentGamePhase + 1 < _gamePhases.Length)
            {
                _currentGamePhase++;
            }
        }
    }
}

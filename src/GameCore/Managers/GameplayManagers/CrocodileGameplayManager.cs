/*
 * Tracks progress through a seven-phase dental level. Each UpdatePlayerProgress call counts one
 * action of a disease type, forwards it to the player progress manager, and advances the phase
 * once that type's counter reaches its goal. After every call, CheckFinishingPart tests the next
 * unfinished part of three and tells the game page when it may change state. Init must run before
 * any progress update, because it builds the phase list and fetches the progress manager and game
 * page that the other methods use.
 */
using GameData;
using UnityEngine;
using GamePhases = GameData.Enumerators.GamePhases;
using TypeOfDisease = GameData.Enumerators.TypeOfDisease;

namespace GameCore.Managers
{
    public class CrocodileGameplayManager : BaseGameplayManager, IManager, IGameplayManager
    {
        #region Counters
        /// <summary>
        /// One counter per disease type. Each only grows, and only equality with the goal triggers
        /// a phase change, so extra actions after the goal change no phase.
        /// </summary>
        private int _cleanTeethCounter;
        private int _rabbishCounter;
        private int _cariesPart1Counter;
        private int _cariesPart2Counter;
        private int _cariesPart3Counter;
        private int _cariesPart4Counter;
        #endregion

        #region Helpful flags
        /// <summary>
        /// Parts are passed strictly in order; a later flag is tested only after the earlier one is
        /// set.
        /// </summary>
        private bool _isFirstPartPassed;
        private bool _isSecondPartPassed;
        private bool _isThirdPartPassed;

        /// <summary>
        /// Был ли уже применён фен (фаза после него сменяется только один раз)
        /// </summary>
        private bool _isAirSetted;
        #endregion

        #region Goal constants
        /// <summary>
        /// Данная константа указывает на количество итераций для заболеваний, в которых 
        /// ожидается действие 3
        /// </summary>
        private const int GOAL_COUNT = 3;
        /// <summary>
        /// Константа, указывающая на уровень очистки Болвана и выполнения заболеваний 
        /// 1-й и 3-й частей
        /// </summary>
        private const int ZOND_AND_PLOMBA_GOAL = 9;
        /// <summary>
        /// Константа, указывающая на уровень очистки заболеваний-грязи, кариеса 2-й и 4-й частей
        /// </summary>
        private const int SMALL_STEP_GOAL = 306;
        #endregion

        /// <summary>
        /// This is the page that was current at Init time; later page changes are not picked up.
        /// </summary>
        private IGamepageFunctionality _gamePage;

        public CrocodileGameplayManager()
        {

        }

        public void Init()
        {
            // SetGamePhases must come first, since GetCurrentGameState indexes _gamePhases.
            SetGamePhases();
            IsInited = true;
            _progress = GameApp.Game.Instance.GetManager<IPlayerProgressManager>();
            _gamePage = GameApp.Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
        }

        private void SetGamePhases()
        {
            // The order matters: SetNextGamePhase moves one step whenever any counter meets its
            // goal, whatever the current phase. Goals must therefore be met in this order for
            // GetCurrentGameState to match the tool in use.
            _gamePhases = new GamePhases[]
                                {
                                    GamePhases.TOOTH_BRUSH,
                                    GamePhases.PINCET,
                                    GamePhases.ZOND,
                                    GamePhases.AIR,
                                    GamePhases.BORMACHINE,
                                    GamePhases.GEL,
                                    GamePhases.LASER
                                };
        }

        /// <summary>
        /// Обновление прогресса игрока. Если целевое количество патологий достигнуто, переход на след. состояние
        /// </summary>
        /// <param name="type">Тип заболевания, которое влияет</param>
        public void UpdatePlayerProgress(TypeOfDisease type)
        {
            switch (type)
            {
                case TypeOfDisease.DIRT:
                    _cleanTeethCounter++;
                    // Every DIRT action is reported to the progress manager, but the page is
                    // notified only on the 306th, when the phase also advances.
                    _progress.UpdateProgress();
                    if (_cleanTeethCounter == SMALL_STEP_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.RABBISH:
                    _rabbishCounter++;
                    _progress.UpdateProgress();
                    // RABBISH, CARIES_PART_1, CARIES_PART_3 and AIR_TOOL notify the page on each
                    // action, unlike DIRT and caries parts 2 and 4.
                    _gamePage.PlayerProgressUpdated(true);
                    if (_rabbishCounter == GOAL_COUNT)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.CARIES_PART_1:
                    _cariesPart1Counter++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    // With ZOND_AND_PLOMBA_GOAL at 9, the phase advances on the ninth call; a
                    // tenth call leaves the phase alone.
                    if (_cariesPart1Counter == ZOND_AND_PLOMBA_GOAL)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.CARIES_PART_2:
                    _cariesPart2Counter++;
                    _progress.UpdateProgress();
                    if (_cariesPart2Counter == SMALL_STEP_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.CARIES_PART_3:
                    _cariesPart3Counter++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    if (_cariesPart3Counter == ZOND_AND_PLOMBA_GOAL)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.AIR_TOOL:
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    // AIR_TOOL has no counter; this flag lets only the first use advance the
                    // phase, while every use is still reported.
                    if (!_isAirSetted)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    _isAirSetted = true;
                    break;
                case TypeOfDisease.CARIES_PART_4:
                    _cariesPart4Counter++;
                    _progress.UpdateProgress();
                    if (_cariesPart4Counter == SMALL_STEP_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
            }
            // Runs after every update, including types the switch does not handle, which reach
            // only this check.
            CheckFinishingPart();
        }

        /// <summary>
        /// Обновление статуса завершения части игры
        /// </summary>
        private void CheckFinishingPart()
        {
            // Only the first unpassed part is tested per call. When part 1 passes, part 2 is not
            // checked until the next update, even if the air tool was already used.
            if (!_isFirstPartPassed)
            {
                if (CheckFirstPartStatus())
                {
                    _isFirstPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                }
            }
            else if (!_isSecondPartPassed)
            {
                if (CheckSecondPartStatus())
                {
                    _isSecondPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                    // Only part 2 also reports PhaseEnded, with the part number 2.
                    _gamePage.PhaseEnded(2);
                }
            }
            else if (!_isThirdPartPassed)
            {
                if (CheckThirdPartStatus())
                {
                    _isThirdPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                }
            }
        }

        /// <summary>
        /// Перебираются проверки состояндия игрока при выполнении 1-й части
        /// </summary>
        /// <returns>
        /// Готов ли игрок к завершению 1-й части?
        /// </returns>
        private bool CheckFirstPartStatus()
        {
            // Part 1 needs 306 DIRT, 9 CARIES_PART_1 and 3 RABBISH actions; >= is used, so extra
            // actions don't stop it from passing.
            if (_cleanTeethCounter >= SMALL_STEP_GOAL && _cariesPart1Counter >= ZOND_AND_PLOMBA_GOAL
                && _rabbishCounter >= GOAL_COUNT)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Перебираются проверки состояндия игрока при выполнении 2-й части
        /// </summary>
        /// <returns>
        /// Готов ли игрок к завершению 2-й части?
        /// </returns>
        private bool CheckSecondPartStatus()
        {
            if (_isAirSetted)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Перебираются проверки состояндия игрока при выполнении 3-й части
        /// </summary>
        /// <returns>
        /// Готов ли игрок к завершению 3-й части?
        /// </returns>
        private bool CheckThirdPartStatus()
        {
            // Part 3 needs 306 CARIES_PART_2, 9 CARIES_PART_3 and 306 CARIES_PART_4 actions.
            if (_cariesPart2Counter >= SMALL_STEP_GOAL && _cariesPart3Counter >= ZOND_AND_PLOMBA_GOAL
                && _cariesPart4Counter >= SMALL_STEP_GOAL)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// В Crocodile нет настроек
        /// </summary>
        public void Deactivate()
        {
            // Only clears IsInited; counters, flags and the phase index keep their values.
            IsInited = false;
        }
    }
}

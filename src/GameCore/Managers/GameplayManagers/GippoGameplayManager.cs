using GameData;
using UnityEngine;
using GamePhases = GameData.Enumerators.GamePhases;
using TypeOfDisease = GameData.Enumerators.TypeOfDisease;

namespace GameCore.Managers
{
    /// <summary>
    /// Менеджер игрового процесса для патологий с чисткой, рентгеном, уколом, скальпелем,
    /// тампоном и лечением шрама.
    /// </summary>
    public class GippoGameplayManager : BaseGameplayManager, IManager, IGameplayManager
    {
        #region Counters
        private int _cleanTeethCounter;
        #endregion

        #region Goal constants
        /// <summary>
        /// Данная константа указывает на количество итераций для заболеваний, в которых 
        /// ожидается действие 3
        /// </summary>
        private const int GOAL_COUNT = 3;
        /// <summary>
        /// Four scalpel reports finish the scalpel step.
        /// </summary>
        private const int KNIFE_GOAL = 4;
        /// <summary>
        /// Константа, указывающая на уровень очистки заболевания "Очищение поверхности" 
        /// (зубной щётки)
        /// </summary>
        private const int TOOTHBRUSH_STEP_GOAL = 306;
        /// <summary>
        /// Данная константа указывает на количество итераций заболеваний, которые выполняются 
        /// одинарным действием
        /// </summary>
        private const int SMALL_STEP_GOAL = 306;
        /// <summary>
        /// These goals count UpdatePlayerProgress calls: 125 for the scar, 160 for the tampon and
        /// 19 for the syringe.
        /// </summary>
        private const int SCAR_GOAL = 125;
        private const int TAMPON_GOAL = 160;
        private const int STONES_GOAL = 306;
        private const int SYRINGE_GOAL = 19;
        #endregion

        #region Fragment completion indicator
        private bool _isRentgenPassed;
        private bool _isInjectionPassed;
        private bool _isScalpelPassed;
        private bool _isCottonPassed;
        private bool _isScarCured;
        /// <summary>
        /// Пройдена ли 1-я часть игры полностью
        /// </summary>
        private bool _isFirstPartPassed;
        /// <summary>
        /// Пройдена ли 2-я часть игры полностью
        /// </summary>
        private bool _isSecondPartPassed;
        /// <summary>
        /// Пройдена ли 3-я часть игры полностью
        /// </summary>
        private bool _isThirdPartPassed;
        /// <summary>
        /// Пройдена ли 4-я часть игры полностью
        /// </summary>
        private bool _isFourthPartPassed;
        /// <summary>
        /// Пройдена ли 5-я часть игры полностью
        /// </summary>
        private bool _isFifthPartPassed;
        #endregion

        /// <summary>
        /// Счётчик действий скальпелем
        /// </summary>
        private int _scalpelCounter;
        /// <summary>
        /// Счётчик лечения шрама
        /// </summary>
        private int _scarCounter;
        /// <summary>
        /// Счётчик действий тампоном
        /// </summary>
        private int _tamponCounter;
        /// <summary>
        /// Счётчик действий шприцем
        /// </summary>
        private int _syringeCounter;
        /// <summary>
        /// Счётчик очистки камня
        /// </summary>
        private int _toothStoneCleaned;
        /// <summary>
        /// Счётчик отбеливания зубов
        /// </summary>
        private int _cleaningProcedure;

        private IGamepageFunctionality _gamePage;

        public GippoGameplayManager()
        {

        }

        /// <summary>
        /// Keeps the page that is current at Init time. If that page is not an
        /// IGamepageFunctionality, the cast yields null.
        /// </summary>
        public void Init()
        {
            SetGamePhases();
            IsInited = true;
            _progress = GameApp.Game.Instance.GetManager<IPlayerProgressManager>();
            _gamePage = GameApp.Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
        }

        private void SetGamePhases()
        {
            // Eight phases. Each reached goal only steps to the next entry, so this order must
            // match the order in which players reach the goals below.
            _gamePhases = new GamePhases[]{GamePhases.TOOTH_BRUSH,
                                            GamePhases.MAKE_TEETH_WHITE,
                                            GamePhases.CLEANING_STONES,
                                            GamePhases.RENTGEN,
                                            GamePhases.INJECTION,
                                            GamePhases.SCALPEL,
                                            GamePhases.COTTON,
                                            GamePhases.SCAR_CURE};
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
                    _progress.UpdateProgress();
                    // Compared with ==, so the phase advances exactly once, on the 306th call.
                    // Later calls keep counting without advancing.
                    if (_cleanTeethCounter == SMALL_STEP_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.PHLUS_SCAN:
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    // дополнительный флаг, чтобы фаза сменилась только один раз
                    if (!_isRentgenPassed)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    _isRentgenPassed = true;
                    break;
                case TypeOfDisease.SYRINGE:
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    _syringeCounter++;
                    // The phase advances once, when the count reaches 19. The flag stops later
                    // calls from advancing it again while counting and progress updates continue.
                    if (_syringeCounter >= SYRINGE_GOAL)
                    {
                        if (!_isInjectionPassed)
                        {
                            SetNextGamePhase();
                            _progress.SetNextState();
                        }
                        _isInjectionPassed = true;
                    }
                    break;
                case TypeOfDisease.CUTTING:
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    _scalpelCounter++;
                    // Same pattern as the syringe: the phase advances once at four cuts, and
                    // further cuts still update progress.
                    if (_scalpelCounter >= KNIFE_GOAL)
                    {
                        if (!_isScalpelPassed)
                        {
                            SetNextGamePhase();
                            _progress.SetNextState();
                        }
                        _isScalpelPassed = true;
                    }
                    break;
                case TypeOfDisease.STONES:
                    _toothStoneCleaned++;
                    _progress.UpdateProgress();
                    // Stones notify the page on every call, while whitening below notifies only
                    // once its goal is reached.
                    _gamePage.PlayerProgressUpdated(true);
                    if (_toothStoneCleaned >= STONES_GOAL)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.WHITING:
                    _cleaningProcedure++;
                    _progress.UpdateProgress();
                    if (_cleaningProcedure >= STONES_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.TAMPON_ACTION:
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    _tamponCounter++;
                    // Tampon follows the same once-only pattern, at 160 calls.
                    if (_tamponCounter >= TAMPON_GOAL)
                    {
                        if (!_isCottonPassed)
                        {
                            SetNextGamePhase();
                            _progress.SetNextState();
                        }
                        _isCottonPassed = true;
                    }
                    break;
                case TypeOfDisease.SCAR:
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    _scarCounter++;
                    // The scar count reaches its goal at 125 calls, and the flag limits the phase
                    // step to once.
                    if (_scarCounter >= SCAR_GOAL)
                    {
                        if (!_isScarCured)
                        {
                            SetNextGamePhase();
                        }
                        _isScarCured = true;
                    }
                    break;

                // Types handled only by other managers, such as CARIES_PART_1 from the probe,
                // change nothing here, but CheckFinishingPart still runs.
                default:
                    break;
            }
            CheckFinishingPart();
        }

        /// <summary>
        /// Обновление статуса завершения части игры
        /// </summary>
        private void CheckFinishingPart()
        {
            // Five parts are checked strictly in order, one per call. A report that completes two
            // parts closes the second only on a later report.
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
                    // Parts 2 and 3 call PhaseEnded with their own number; parts 1, 4 and 5 only
                    // mark the page ready.
                    _gamePage.PhaseEnded(2);
                }
            }
            else if (!_isThirdPartPassed)
            {
                if (CheckThirdPartStatus())
                {
                    _isThirdPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                    _gamePage.PhaseEnded(3);
                }
            }
            else if (!_isFourthPartPassed)
            {
                if (CheckFourthPartStatus())
                {
                    _isFourthPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                }
            }
            else if (!_isFifthPartPassed)
            {
                if (CheckFifthPartStatus())
                {
                    _isFifthPartPassed = true;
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
            // Part 1 needs brushing, stones and whitening all at 306 reports. The >= keeps it true
            // after the goals are passed.
            if (_cleanTeethCounter >= SMALL_STEP_GOAL && _toothStoneCleaned >= STONES_GOAL
                && _cleaningProcedure >= STONES_GOAL)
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
            // Parts 2 to 4 each depend on one flag: X-ray, injection and scalpel in turn.
            if (_isRentgenPassed)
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
            if (_isInjectionPassed)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Перебираются проверки состояндия игрока при выполнении 4-й части
        /// </summary>
        /// <returns>
        /// Готов ли игрок к завершению 4-й части?
        /// </returns>
        private bool CheckFourthPartStatus()
        {
            if (_isScalpelPassed)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Перебираются проверки состояндия игрока при выполнении 5-й части
        /// </summary>
        /// <returns>
        /// Статус завершения части игрока, которая сводится к последовательному
        /// прохождению двух заболеваний.
        /// </returns>
        private bool CheckFifthPartStatus()
        {
            // The two flags are set only after 160 tampon and 125 scar reports respectively.
            if (_isCottonPassed && _isScarCured)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Запускается, когда процесс прохождения состояний должен завершиться. 
        /// </summary>
        /// <remarks>
        /// В Gippopotame нет настроек
        /// </remarks>
        public void Deactivate()
        {
        }

    }


}

/*
 * Counts each reported treatment action by TypeOfDisease against a fixed goal. When a goal is met
 * it advances the gameplay phase and, for every step except brackets, the progress manager's
 * state. After each action it checks three sequential parts (dirt with rubbish, stones with
 * whitening, then brackets) and tells the game page when one completes. Init must run after the UI
 * manager shows the level's page, because the page is fetched only there.
 */
using GameCore.Managers;
using GameData.Enumerators;
using GameUI;

namespace GameCore.Managers
{
    public class GorillaGameplayManager : BaseGameplayManager, IManager, IGameplayManager
    {
        private int _cleanTeethCounter = 0;
        private int _rubbishCleand = 0;
        private int _toothStoneCleaned = 0;
        private int _cleaningProcedure = 0;
        private int _brecketsSetted = 0;

        /// <summary>
        /// These goals (3, 306, 306, 306 and 12) equal the goals of the matching
        /// GorillaProgressManager entries, so the bar is full when each step completes.
        /// </summary>
        private const int GOAL_COUNT = 3;

        private const int TOOTHBRUSH_STEP_GOAL = 306;
        private const int SMALL_STEP_GOAL = 306;
        private const int BRECKETS_GOAL = 12;
        private const int STONES_GOAL = 306;
        
        
        /// <summary>
        /// Each part flag is set once, so each part reports its completion only one time.
        /// </summary>
        private bool _isFirstPartPassed = false;
        private bool _isSecondPartPassed = false;
        private bool _isThirdPartPassed = false;
        
        private IGamepageFunctionality _gamePage;
        
        /// <summary>
        /// Builds the phases, then fetches the progress manager and the current UI page. The cast
        /// leaves _gamePage null if that page is not an IGamepageFunctionality.
        /// </summary>
        public void Init()
        {
            SetGamePhases();
            _progress = GameApp.Game.Instance.GetManager<IPlayerProgressManager>();
            _gamePage = GameApp.Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
            IsInited = true;
        }

        private void SetGamePhases()
        {
            _gamePhases = new[]
            {
                GamePhases.PINCET,
                GamePhases.TOOTH_BRUSH,
                GamePhases.MAKE_TEETH_WHITE,
                GamePhases.CLEANING_STONES,
                GamePhases.BRECKETS_SET
            };
        }

        /// <summary>
        /// Every action advances the bar by one. DIRT and WHITING notify the page only when their
        /// goal is reached, while the other types notify on each action. BRECKETS reaching its goal
        /// calls SetNextGamePhase but not SetNextState.
        /// </summary>
        public void UpdatePlayerProgress(TypeOfDisease type)
        {
            switch (type)
            {
                case TypeOfDisease.DIRT:
                    _cleanTeethCounter++;
                    _progress.UpdateProgress();
                    if (_cleanTeethCounter >= TOOTHBRUSH_STEP_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.RABBISH:
                    _rubbishCleand++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    if (_rubbishCleand >= GOAL_COUNT)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.STONES:
                    _toothStoneCleaned++;
                    _progress.UpdateProgress();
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
                    if (_cleaningProcedure >= SMALL_STEP_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.BRECKETS:
                    _brecketsSetted++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    if (_brecketsSetted >= BRECKETS_GOAL)
                    {
                        SetNextGamePhase();
                    }
                    break;
            }

            // This runs after every action of any type, so a part can complete on whichever action
            // meets its last goal.
            CheckFinishingPart();
        }

        /// <summary>
        /// Only the first unpassed part is checked on each call. If parts one and two both become
        /// complete on the same action, part two is reported on the following action.
        /// </summary>
        private void CheckFinishingPart()
        {
            if (!_isFirstPartPassed)
            {
                if (CheckFirstPartStatus())
                {
                    _isFirstPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                }
            }
            else if(!_isSecondPartPassed)
            {
                if (CheckSecondPartStatus())
                {
                    _isSecondPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                }
            }
            else if(!_isThirdPartPassed)
            {
                if (CheckThirdPartStatus())
                {
                    _isThirdPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                    // Passing 3 tells the page that the third and final part of this level has
                    // ended.
                    _gamePage.PhaseEnded(3);
                }
            }
        }

        /// <summary>
        /// Part one needs 306 brushing actions and three pieces of rubbish removed.
        /// </summary>
        private bool CheckFirstPartStatus()
        {
            if (_cleanTeethCounter >= TOOTHBRUSH_STEP_GOAL &&
                _rubbishCleand >= GOAL_COUNT)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Part two needs 306 stone actions and 306 whitening actions.
        /// </summary>
        private bool CheckSecondPartStatus()
        {
            if ( _toothStoneCleaned >= STONES_GOAL &&
                _cleaningProcedure >= SMALL_STEP_GOAL)
            {
                return true;
            }

            return false;
        }
        
        private bool CheckThirdPartStatus()
        {
            if (_brecketsSetted >= BRECKETS_GOAL)
            {
                return true;
            }

            return false;
        }

        public void Deactivate()
        {

        }
    }
}

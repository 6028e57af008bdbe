/*
 * Counts each reported treatment action by TypeOfDisease, and when a step's goal is met it
 * advances the gameplay phase and the progress manager's state. It reports four sequential parts
 * to the game page: cleaning (dirt and rubbish), injections with tooth pulling, implant setting,
 * and polishing. The cream step advances the phases but belongs to no part check. The game page is
 * fetched once in Init, so the UI manager must already show the level's page.
 */
using GameCore.Managers;
using GameData.Enumerators;
using GameUI;

namespace GameCore.Managers
{
    public class LionGameplayManager : BaseGameplayManager, IManager, IGameplayManager
    {
        private int _cleanTeethCounter = 0;
        private int _rabbishCleaned = 0;
        private int _injectionDone = 0;
        private int _dentClipsDone = 0;
        private int _toothSetted = 0;
        private int _creamCovered = 0;
        private int _polishingDone = 0;

        private const int CRACK_CREAMING_GOAL = 2;
        
        private const int GOAL_COUNT = 3;
        
        /// <summary>
        /// DIRT uses 306 and polishing uses 502, the same goals LionProgressManager gives its
        /// toothbrush and polishing entries.
        /// </summary>
        private const int SMALL_STEP_GOAL = 306;
        private const int SMALLEST_STEP_GOAL = 202;
        private const int SYRINGE_GOAL = 68;
        private const int POOLING_TEETH_GOAL = 8;
        private const int CHANGE_TEETH_GOAL_COUNT = 4;
        private const int POLISHING_GOAL = 502;
        
        /// <summary>
        /// Each part flag is set once, so each part reports its completion only one time.
        /// </summary>
        private bool _isFirstPartPassed = false;
        private bool _isSecondPartPassed = false;
        private bool _isThirdPartPassed = false;
        private bool _isFourthPartPassed = false;
        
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
            // Seven phases, listed in the order this level plays them.
            _gamePhases = new[]
            {
                GamePhases.PINCET,
                GamePhases.TOOTH_BRUSH,
                GamePhases.INJECTION,
                GamePhases.DENT_CLIP,
                GamePhases.SETTING_TOOTH,
                GamePhases.COVERING_CREAM,
                GamePhases.POLISHING
            };
        }

        /// <summary>
        /// Every action moves the bar by one. DIRT and POLISHING notify the page only when their
        /// goal is reached, and every other type notifies on each action. Each type calls
        /// SetNextGamePhase and SetNextState once its counter reaches its goal.
        /// </summary>
        public void UpdatePlayerProgress(TypeOfDisease type)
        {
            switch (type)
            {
                case TypeOfDisease.DIRT:
                    _cleanTeethCounter++;
                    _progress.UpdateProgress();
                    if (_cleanTeethCounter >= SMALL_STEP_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.RABBISH:
                    _rabbishCleaned++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    if (_rabbishCleaned >= GOAL_COUNT)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                // Injection goal: 68 actions.
                case TypeOfDisease.SYRINGE:
                    _injectionDone++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    if (_injectionDone >= SYRINGE_GOAL)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                // Tooth-pulling goal: 8 actions.
                case TypeOfDisease.TEETH_PULLING:
                    _dentClipsDone++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    if (_dentClipsDone >= POOLING_TEETH_GOAL)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.IMPLANT_SETTING:
                    _toothSetted++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    if (_toothSetted >= CHANGE_TEETH_GOAL_COUNT)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                // Two cream actions end this step. The counter is not read by any part check.
                case TypeOfDisease.CRACK_CREAMING:
                    _creamCovered++;
                    _progress.UpdateProgress();
                    _gamePage.PlayerProgressUpdated(true);
                    if (_creamCovered >= CRACK_CREAMING_GOAL)
                    {
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
                case TypeOfDisease.POLISHING:
                    _polishingDone++;
                    _progress.UpdateProgress();
                    if (_polishingDone >= POLISHING_GOAL)
                    {
                        _gamePage.PlayerProgressUpdated(true);
                        SetNextGamePhase();
                        _progress.SetNextState();
                    }
                    break;
            }

            CheckFinishingPart();
        }

        /// <summary>
        /// Only the first unpassed part is checked on each call. If four teeth are set while part
        /// two is still unpassed, part three passes on a later action, after part two has passed.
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
                    // Phase number 3 goes to the page at the third part, even though a fourth part
                    // follows.
                    _gamePage.PhaseEnded(3);
                }
            }
            else if(!_isFourthPartPassed)
            {
                if (CheckFourthPartStatus())
                {
                    _isFourthPartPassed = true;
                    _gamePage.SetReadyToChangeState(true);
                }
            }
        }

        private bool CheckFirstPartStatus()
        {
            if (_cleanTeethCounter >= SMALL_STEP_GOAL &&
                _rabbishCleaned >= GOAL_COUNT)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Part two needs 68 injections and 8 pulled teeth.
        /// </summary>
        private bool CheckSecondPartStatus()
        {
            if (_injectionDone >= SYRINGE_GOAL  &&
                _dentClipsDone >= POOLING_TEETH_GOAL)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Part three needs four new teeth set.
        /// </summary>
        private bool CheckThirdPartStatus()
        {
            if (_toothSetted >= CHANGE_TEETH_GOAL_COUNT)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Part four needs 502 polishing actions.
        /// </summary>
        private bool CheckFourthPartStatus()
        {
            if (_polishingDone >= POLISHING_GOAL)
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

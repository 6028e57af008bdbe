/*
 * Supplies the lion scene's managers; the timer comes first, and Game.SetState initialises all
 * four in list order once the list is built.
 */
using System.Collections.Generic;

namespace GameCore.Managers
{
    public class LionGameState : IAppState
    {
        public List<IManager> CreateManagers()
        {
            return new List<IManager>
            {
                new TimerManager(),
                new LionUIManager(),
                new LionProgressManager(),
                new LionGameplayManager()
            };
        }
    }
}

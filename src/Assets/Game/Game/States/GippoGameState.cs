/*
 * Supplies the Gippo scene's managers (timer, UI, progress, gameplay); all exist before any Init
 * runs, and initialisation follows this order.
 */
using System.Collections.Generic;

namespace GameCore.Managers
{
    public class GippoGameState : IAppState
    {
        public List<IManager> CreateManagers()
        {
            return new List<IManager>
            {
                new TimerManager(),
                new GippoUIManager(),
                new GippoProgressManager(),
                new GippoGameplayManager()
            };
        }
    }
}

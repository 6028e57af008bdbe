/*
 * Supplies the crocodile scene's managers; Game.SetState creates them all first, then initialises
 * them in this order, and GetManager returns the first manager of a requested type.
 */
using System.Collections.Generic;

namespace GameCore.Managers
{
    public class CrocodileGameState : IAppState
    {
        public List<IManager> CreateManagers()
        {
            return new List<IManager>
            {
                new TimerManager(),
                new CrocodileUIManager(),
                new CrocodileProgressManager(),
                new CrocodileGameplayManager()
            };
        }
    }
}

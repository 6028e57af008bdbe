/*
 * Supplies the gorilla scene's managers; the list order is the order in which Game.SetState calls
 * Init, after every manager already exists.
 */
using System.Collections.Generic;

namespace GameCore.Managers
{
    public class GorillaGameState : IAppState
    {
        public List<IManager> CreateManagers()
        {
            return new List<IManager>
            {
                new TimerManager(),
                new GorillaUIManager(),
                new GorillaProgressManager(),
                new GorillaGameplayManager()
            };
        }
    }
}

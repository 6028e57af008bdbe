/*
 * Supplies the main menu managers, a timer and its UI manager, initialised in this order.
 */
using System.Collections.Generic;

namespace GameCore.Managers
{
    public class MainMenuState : IAppState
    {
        public List<IManager> CreateManagers()
        {
            return new List<IManager> { new TimerManager(), new MainMenuUIManager() };
        }
    }
}

/*
 * Registers MainMenuPage as the only page, so Init shows it first.
 */
using GameUI;

namespace GameCore.Managers
{
    public class MainMenuUIManager : BaseUIManager, IUIManager
    {
        protected override void AddPages()
        {
            AddPage<MainMenuPage>();
        }
    }
}

/*
 * Registers CrocodileGamepage as the only page, so Init shows it first.
 */
using GameUI;

namespace GameCore.Managers
{
    public class CrocodileUIManager : BaseUIManager, IUIManager
    {
        protected override void AddPages()
        {
            AddPage<CrocodileGamepage>();
        }
    }
}

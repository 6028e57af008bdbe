/*
 * Registers GorillaGamepage as the only page, so Init shows it first.
 */
using GameUI;

namespace GameCore.Managers
{
    public class GorillaUIManager : BaseUIManager, IUIManager
    {
        protected override void AddPages()
        {
            AddPage<GorillaGamepage>();
        }
    }
}

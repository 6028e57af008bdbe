/*
 * Registers GippoGamepage as the only page, so Init shows it first.
 */
using GameUI;

namespace GameCore.Managers
{
    public class GippoUIManager : BaseUIManager, IUIManager
    {
        protected override void AddPages()
        {
            AddPage<GippoGamepage>();
        }
    }
}

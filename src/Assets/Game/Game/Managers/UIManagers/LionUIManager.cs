/*
 * Registers LionGamepage as the only page, so Init shows it first.
 */
using GameUI;

namespace GameCore.Managers
{
    public class LionUIManager : BaseUIManager, IUIManager
    {
        protected override void AddPages()
        {
            AddPage<LionGamepage>();
        }
    }
}

/*
 * Registers ChooseGamePage as the only page, so Init shows it first.
 */
using GameUI;

namespace GameCore.Managers
{
    public class ChooseLevelUIManager : BaseUIManager, IUIManager
    {
        protected override void AddPages()
        {
            AddPage<ChooseGamePage>();
        }
    }
}

/*
 * A manager that shows pages and shows or hides popups by type, and returns the current page.
 */
namespace GameCore.Managers
{
    public interface IUIManager : IManager
    {
        IUIElement GetCurrentPage();

        void ShowPage<T>();

        void ShowPopup<T>();

        void HidePopup<T>();
    }
}

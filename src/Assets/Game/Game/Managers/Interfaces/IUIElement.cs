/*
 * Page or popup lifecycle: Init, Show, Hide and per-frame Update.
 */
namespace GameCore.Managers
{
    public interface IUIElement
    {
        void Init();

        void Show();

        void Hide();

        void Update();
    }
}

/*
 * Lifecycle Game drives: Init after creation, Update every frame, Deactivate on state change.
 */
namespace GameCore.Managers
{
    public interface IManager
    {
        bool IsInited { get; set; }

        void Init();

        void Update();

        void Deactivate();
    }
}

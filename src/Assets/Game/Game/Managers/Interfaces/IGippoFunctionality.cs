/*
 * Exposes a single call that activates pus.
 */
namespace GameCore.Managers
{
    public interface IGippoFunctionality
    {
        void ActivatePus();
    }
}

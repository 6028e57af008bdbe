/*
 * Schedules an OnTimerHandler with a parameter array, period and loop flag (defaults: null, 1
 * second, no loop); the StopTimer overload that takes parameters stops one of several timers that
 * share a handler.
 */
namespace GameCore.Managers
{
    public delegate void OnTimerHandler(object[] parameters);

    public interface ITimerManager
    {
        void AddTimer(OnTimerHandler handler, object[] parameters = null, float time = 1f, bool loop = false);

        void StopTimer(OnTimerHandler handler);

        void StopTimer(OnTimerHandler handler, object[] parameters);

        void StopAllTimers();
    }
}

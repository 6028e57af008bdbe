/*
 * Reports camera following and scrolling, and switches whether following is possible.
 */
namespace GameCore.Managers
{
    public interface ICameraFollowFunctionality
    {
        bool IsFollowing();

        bool IsScrollingNow();

        void SwitchFollowPossibility();
    }
}

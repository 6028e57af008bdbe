/*
 * Sets one bracket, chosen by a number and a side flag.
 */
namespace GameCore.Managers
{
    public interface IBreckets
    {
        void SetBrecket(int num, bool side);
    }
}

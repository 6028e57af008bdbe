/*
 * Fills stateData with nine states. The goals 3, 306, 306, 306 and 12 equal the matching
 * GorillaGameplayManager goals, and entries with empty names and goal 1 show no hint.
 */
namespace GameCore.Managers
{
    public class GorillaProgressManager : BaseProgressManager
    {
        protected override void ActivateGameStates()
        {
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Pincet", 3));
            stateData.Add(new ProgressData("Toothbrush_Gorilla", 306));
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Ultraviolettool", 306));
            stateData.Add(new ProgressData("StoneTool", 306));
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Breckets", 12));
            stateData.Add(new ProgressData(string.Empty, 1));
        }
    }
}

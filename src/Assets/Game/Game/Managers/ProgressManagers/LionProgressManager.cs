/*
 * Fills stateData with eleven states in play order, each an icon name and a goal. Names must match
 * sprites under ToolsIcons/ and tool object names, and empty-named entries show no hint. The
 * toothbrush goal of 306 and the polishing goal of 502 equal LionGameplayManager's goals.
 */
namespace GameCore.Managers
{
    public class LionProgressManager : BaseProgressManager
    {
        protected override void ActivateGameStates()
        {
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Pincet", 3));
            stateData.Add(new ProgressData("Toothbrush_Lion", 306));
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Syringe", 64));
            stateData.Add(new ProgressData("DentClip", 8));
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("NewTooth", 4));
            stateData.Add(new ProgressData("GelBottle", 2));
            stateData.Add(new ProgressData("PolishingMachine", 502));
            stateData.Add(new ProgressData(string.Empty, 1));
        }
    }
}

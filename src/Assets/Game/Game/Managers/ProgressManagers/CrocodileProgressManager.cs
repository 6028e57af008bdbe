/*
 * Fills stateData with ten states in play order, each an icon name and an action goal. Each name
 * must match both a sprite under ToolsIcons/ and a tool object's name, and entries with empty
 * names and goal 1 play no hint.
 */
namespace GameCore.Managers
{
    public class CrocodileProgressManager : BaseProgressManager
    {
        protected override void ActivateGameStates()
        {
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Toothbrush", 306));
            stateData.Add(new ProgressData("Pincet", 3));
            stateData.Add(new ProgressData("Zond", 9));
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("AirToolDragger", 1));
            stateData.Add(new ProgressData("Bormachine", 306));
            stateData.Add(new ProgressData("PlombaTool", 9));
            stateData.Add(new ProgressData("LaserTool", 306));
            stateData.Add(new ProgressData(string.Empty, 1));
        }
    }
}

/*
 * Fills stateData with thirteen states in play order, each an icon name and the action count that
 * fills the bar. Names must match sprites under ToolsIcons/ and the tool objects' names. Entries
 * with empty names and goal 1 show no hint icon.
 */
namespace GameCore.Managers
{
    public class GippoProgressManager : BaseProgressManager
    {
        protected override void ActivateGameStates()
        {
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Toothbrush_Gippo", 306));
            stateData.Add(new ProgressData("Ultraviolettool", 306));
            stateData.Add(new ProgressData("StoneTool", 306));
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("XrayScreen", 1));
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Syringe", 19));
            stateData.Add(new ProgressData("Knife", 4));
            stateData.Add(new ProgressData(string.Empty, 1));
            stateData.Add(new ProgressData("Tampon", 160));
            stateData.Add(new ProgressData("Spray", 125));
            stateData.Add(new ProgressData(string.Empty, 1));
        }
    }
}

/*
 * Reports the current treatment phase and takes progress reports per disease type.
 */
using GameData.Enumerators;

namespace GameCore.Managers
{
    public interface IGameplayManager
    {
        GamePhases GetCurrentGameState();

        void UpdatePlayerProgress(TypeOfDisease type);
    }
}

/*
 * Calls a gameplay page accepts from tools and managers: progress and phase notices, bin control,
 * pupil target, tool usage and effects; tools reach it by casting the current page.
 */
using UnityEngine;

namespace GameCore.Managers
{
    public interface IGamepageFunctionality
    {
        void PlayerProgressUpdated(bool value);

        void SetReadyToChangeState(bool value);

        void PhaseEnded(int phaseNum);

        void BinControll(bool value);

        void SetPupilsTarget(GameObject obj);

        void SetToolUsage(string toolPhase);

        void PlayEffect(Vector3 animPos);

        void PlayVolleyEffect();

        void StartBalloonEffect();
    }
}

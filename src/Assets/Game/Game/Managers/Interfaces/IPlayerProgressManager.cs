/*
 * Advances progress and state, sets a target object and deactivates its listeners.
 */
using UnityEngine;

namespace GameCore.Managers
{
    public interface IPlayerProgressManager
    {
        void UpdateProgress();

        void SetNextState();

        void SetTargetObject(GameObject obj);

        void DeactivateListeners();
    }
}

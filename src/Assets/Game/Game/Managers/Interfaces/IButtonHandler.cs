/*
 * Handles a pressed button object together with data the caller attaches.
 */
using UnityEngine;

namespace GameCore.Managers
{
    public interface IButtonHandler
    {
        void ExecuteButton(GameObject button, object data);
    }
}

/*
 * Crocodile face setup: finds the large character's body and eyes under the given parent; no mouth
 * controller is created, so _mouthController stays null.
 */
using UnityEngine;

namespace GameUI
{
    public class CrocodileController : BaseAnimalController
    {
        public CrocodileController() {}

        public override void Init(Transform parent)
        {
            var largeCharacter = parent.Find("LargeCharacter");
            _body = largeCharacter.Find("Body");
            var head = largeCharacter.Find("Head");
            _eyeController = new EyeController(head.Find("Eyes"));
        }
    }
}

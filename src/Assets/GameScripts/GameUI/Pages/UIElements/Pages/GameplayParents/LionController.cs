/*
 * Sets up the lion face: finds the large character's body, eyes and mouth under the given parent,
 * builds their controllers, then calls the AddMotion hook.
 */
using UnityEngine;

namespace GameUI
{
    internal class LionController : BaseAnimalController
    {
        public LionController() {}

        public override void Init(Transform parent)
        {
            var largeCharacter = parent.Find("LargeCharacter");
            _body = largeCharacter.Find("Body");
            var head = largeCharacter.Find("Head");
            _eyeController = new EyeController(head.Find("Eyes"));
            _mouthController = new MouthController(head.Find("Mouth"));
            AddMotion();
        }
    }
}

/*
 * Shared base for the animal face controllers. Subclasses build an EyeController and, for some
 * animals, a MouthController in Init; the base then tears those parts down and forwards pupil
 * targets to the eyes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameUI
{
    public class BaseAnimalController
    {
        protected List<System.Action> _motionList;
        protected Transform _body;
        protected EyeController _eyeController;
        public MouthController _mouthController;
        protected HeadComponent _headComponent;

        public BaseAnimalController() {}

        public virtual void Init(Transform parent) {}

        protected virtual void AddMotion() { }
        
        public void PlayRandomAnimation() {}

        protected void PlayUpDownAnimation(bool data)
        {
            
        }

        protected void PlayLeftRightAnimation(bool data)
        {
            
        }

        /// <summary>
        /// Each part is null-checked because subclasses create only some of them, so a controller
        /// whose Init set no mouth still deactivates without error.
        /// </summary>
        public void DeactivateListeners()
        {
            if (_eyeController != null)
            {
                _eyeController.Deactivate();
            }

            if (_mouthController != null)
            {
                _mouthController.Deactivate();
                
            }

            if (_headComponent != null)
            {
                _headComponent.Deactivate();
            }
        }

        /// <summary>
        /// Needs Init to have run first, because _eyeController is used without a null check.
        /// </summary>
        public void SetTargetForPupils(GameObject obj)
        {
            _eyeController.SetPupilsTarget(obj);
        }
    }
}

/*
 * Wraps an animal's eye objects. The constructor finds the closed and opened eye sets and both
 * pupils, and starts with the eyes open. Pupil targets are forwarded to each pupil's
 * PupilsController, and Deactivate clears them with null.
 */
using UnityEngine;

namespace GameUI
{
    public class EyeController
    {
        private const string PLAY_ANIMATION = "Play";
        
        private GameObject _closeEyes;
        private GameObject _openEyes;
        private GameObject _pupilLeft;
        private GameObject _pupilRight;

        /// <summary>
        /// Expects Closed and Opened children, with LeftEye/Pupil and RightEye/Pupil under Opened;
        /// if one is missing, the constructor throws here.
        /// </summary>
        public EyeController(Transform parent)
        {
            _closeEyes = parent.Find("Closed").gameObject;
            _openEyes = parent.Find("Opened").gameObject;
            _pupilLeft = _openEyes.transform.Find("LeftEye").Find("Pupil").gameObject;
            _pupilRight = _openEyes.transform.Find("RightEye").Find("Pupil").gameObject;
            _closeEyes.SetActive(false);
        }

        public void CloseEyes()
        {
        }

        private void ScearedEyes()
        {
        }

        public void PupilsMotion()
        {
        }

        public void EyebrowMotion()
        {
        }

        public void SetPupilsTarget(GameObject data)
        {
            _pupilLeft.GetComponent<PupilsController>().SetTarget(data);
            _pupilRight.GetComponent<PupilsController>().SetTarget(data);
        }
 
        public void Deactivate()
        {
            _pupilLeft.GetComponent<PupilsController>().SetTarget(null);
            _pupilRight.GetComponent<PupilsController>().SetTarget(null);
        }

    }
}

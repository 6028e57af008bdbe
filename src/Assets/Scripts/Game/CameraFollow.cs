/*
 * Keeps a camera tracking a target transform along x only. Follow sets the target and the movement
 * and scrolling flags. Each call to UpdateFollow then eases the camera's x toward the target's x,
 * leaving y and z unchanged. This happens only while the target is past x = 1, movement is
 * enabled, and the camera's right-edge point is left of 15.2. FollowSwitcher toggles movement, and
 * StopFollow or Dispose stop any stored coroutine through the GameApplication component and clear
 * the scrolling flag.
 */
using GameCore.Managers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace GameCore
{
    public class CameraFollow
    {
        private Transform _camera;

        private Transform _followObject;

        private Transform _rightCameraPosition;

        private float _maxCamPosition;

        private Main.GameApplication _app;

        private ITimerManager _timer;

        private Coroutine _corutine;

        private bool _isMoveable;

        private bool _isScrolling;

        /// <summary>
        /// Finds the scene object named "Application" for its GameApplication, which is used to
        /// stop coroutines, and the camera's child "RightCamPoint", whose world x bounds
        /// UpdateFollow; movement starts enabled.
        /// </summary>
        public CameraFollow(Transform cam, float max, ITimerManager timer)
        {
            _camera = cam;
            _maxCamPosition = max;
            _timer = timer;
            _app = GameObject.Find("Application").GetComponent<Main.GameApplication>();
            _isMoveable = true;
            _rightCameraPosition = _camera.Find("RightCamPoint");
        }

        public void Follow(Transform followObject)
        {
            _followObject = followObject;
            // StopFollow clears _isScrolling, so the flag must be set back to true after this
            // call, not before it.
            StopFollow();
            _isMoveable = true;
            _isScrolling = true;
        }

        public void StopFollow()
        {
            if (_corutine != null)
            {
                _app.StopCoroutine(_corutine);
                _corutine = null;
            }
            _isScrolling = false;
        }

        private IEnumerator FollowMotion()
        {
            while(_camera.transform.position.x < _maxCamPosition)
            {
                if(_followObject.position.x > 1f && _isMoveable)
                {
                _camera.transform.position = Vector3.MoveTowards(_camera.transform.position,
                        new Vector3(_followObject.position.x, _camera.transform.position.y, _camera.transform.position.z),
                        Time.deltaTime * 5);
                }

                yield return new WaitForEndOfFrame();
            }
        }

        public void UpdateFollow()
        {
            if (_followObject == null)
                return;
            if (_followObject.position.x > 1f)
            {
                // The 15.2 limit is tested on the right-edge child, not on the camera itself; once
                // that point reaches it, the camera no longer follows. Lerp by deltaTime * 5
                // closes a share of the gap on each call: at 60 fps that is about 8%, so a 2-unit
                // gap shrinks to about 1.83.
                if (_rightCameraPosition.position.x < 15.2f && _isMoveable)
                {
                    _camera.transform.position = Vector3.Lerp(_camera.transform.position,
                    new Vector3(_followObject.position.x, _camera.transform.position.y, _camera.transform.position.z),
                    Time.deltaTime * 5);
                }
            }
        }

        /// <summary>
        /// Переключает движение камеры за объектом
        /// </summary>
        public void FollowSwitcher()
        {
            _isMoveable = !_isMoveable;
        }

        public void Dispose()
        {
            StopFollow();
        }

        public bool GetMovableStatus()
        {
            return _isMoveable;
        }

        public bool IsScrollingNow()
        {
            return _isScrolling;
        }
    }
}

/*
 * Eases objects toward target local positions one step per call, and is meant to be called each
 * frame until it returns true. The directional methods look their target up in PositionHolder by
 * the object's name: Hide methods pass true and Show methods pass false. Each of them checks only
 * the single axis of its direction against a 0.2 margin. SetObjectToPosition takes an explicit
 * target and requires both x and y within 0.001.
 */
using UnityEngine;
using GameData;

namespace GameUI
{
    public class GameObjectMover
    {
        /// <summary>
        /// The Lerp factor per call is Time.deltaTime times this, so each call covers that fraction
        /// of the remaining gap. At 60 fps that is about 0.063, roughly 6% per frame. A frame
        /// longer than about 0.265 s pushes the factor to 1, and Lerp snaps to the target.
        /// </summary>
        private const float _gameSpeed = 3.77f;
        private const float _stopCoefficient = 0.2f;
        private const float _smallStopCoefficient = 0.001f;

        public GameObjectMover()
        {

        }

        public bool ShowObjectRightToLeft(Transform obj)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, PositionHolder.GetGameObjectPositions(obj.name, false), Time.deltaTime * _gameSpeed);
            // Lerp approaches the target without reaching it, so the 0.2 margin is what ends the
            // move: from 10 units away at 60 fps that takes about 60 frames. The test is
            // one-sided, so an object already left of the target reports true at once.
            if (obj.transform.localPosition.x < PositionHolder.GetGameObjectPositions(obj.name, false).x + _stopCoefficient)
            {
                return true;
            }
            return false;
        }

        public bool HideObjectLeftToRight(Transform obj)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, PositionHolder.GetGameObjectPositions(obj.name, true), Time.deltaTime * _gameSpeed);
            if (obj.transform.localPosition.x > PositionHolder.GetGameObjectPositions(obj.name, true).x - _stopCoefficient)
            {
                return true;
            }
            return false;
        }

        public bool ShowObjectBottomToTop(Transform obj)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, PositionHolder.GetGameObjectPositions(obj.name, false), Time.deltaTime * _gameSpeed);
            if (obj.transform.localPosition.y > PositionHolder.GetGameObjectPositions(obj.name, false).y - _stopCoefficient)
            {
                return true;
            }
            return false;
        }

        public bool ShowObjectTopToBottom(Transform obj)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, PositionHolder.GetGameObjectPositions(obj.name, false), Time.deltaTime * _gameSpeed);
            if (obj.transform.localPosition.y < PositionHolder.GetGameObjectPositions(obj.name, false).y + _stopCoefficient)
            {
                return true;
            }
            return false;
        }

        public bool HideObjectTopToBottom(Transform obj)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, PositionHolder.GetGameObjectPositions(obj.name, true), Time.deltaTime * _gameSpeed);
            // This hide moves downward, so arrival is tested below the hidden y plus 0.2.
            if (obj.transform.localPosition.y < PositionHolder.GetGameObjectPositions(obj.name, true).y + _stopCoefficient)
            {
                return true;
            }
            return false;
        }

        public bool HideObjectBottomToTop(Transform obj)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, PositionHolder.GetGameObjectPositions(obj.name, true), Time.deltaTime * _gameSpeed);
            if (obj.transform.localPosition.y > PositionHolder.GetGameObjectPositions(obj.name, true).y - _stopCoefficient)
            {
                return true;
            }
            return false;
        }

        public bool ShowObjectLeftToRight(Transform obj)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, PositionHolder.GetGameObjectPositions(obj.name, false), Time.deltaTime * _gameSpeed);
            if (obj.transform.localPosition.x > PositionHolder.GetGameObjectPositions(obj.name, false).x - _stopCoefficient)
            {
                return true;
            }
            return false;
        }

        public bool HideObjectRightToLeft(Transform obj)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, PositionHolder.GetGameObjectPositions(obj.name, true), Time.deltaTime * _gameSpeed);
            if (obj.transform.localPosition.x < PositionHolder.GetGameObjectPositions(obj.name, true).x + _stopCoefficient)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Z is never checked. Shrinking a gap of 1 unit to 0.001 at 60 fps takes about 106 frames,
        /// far longer than the 0.2 stop used by the other methods.
        /// </summary>
        public bool SetObjectToPosition(Transform obj, Vector3 positionToMove)
        {
            obj.localPosition = Vector3.Lerp(obj.localPosition, positionToMove, Time.deltaTime * _gameSpeed);
            // Returns false while either x or y lies outside the target ±0.001.
            if ((obj.transform.localPosition.x < positionToMove.x - _smallStopCoefficient || obj.transform.localPosition.y < positionToMove.y - _smallStopCoefficient) || (obj.transform.localPosition.x > positionToMove.x + _smallStopCoefficient || obj.transform.localPosition.y > positionToMove.y + _smallStopCoefficient))
            {
                return false;
            }
            return true;
        }
    }
}

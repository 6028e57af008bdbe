/*
 * Pairs a GameObject with an Action<object>. Execute passes its argument straight to that action,
 * and GetObject returns the paired object so callers can tell buttons apart.
 */
using System;
using UnityEngine;

namespace GameCore.Model
{
    class GameButton
    {
        private Action<object> ButtonHandlerAction;
        private GameObject _buttonObject;
        
        public GameButton(GameObject buttonObject, Action <object> action)
        {
            _buttonObject = buttonObject;
            ButtonHandlerAction = action;
        }

        public void Execute(object data)
        {
            ButtonHandlerAction(data);
        }

        public GameObject GetObject()
        {
            return _buttonObject;
        }
    }
}

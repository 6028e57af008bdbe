/*
 * Wraps a Java support object that shows toasts, popups and an exit prompt on Android, and acts as
 * that object's listener. The constructor passes the current Unity activity and this proxy to the
 * Java constructor, so button, escape and exit results come back through the On* methods and are
 * re-raised as C# events. The show methods pass their arguments unchanged through Call.
 */
using System;
using UnityEngine;
using CyraTo.Common;

namespace CyraTo.Platforms.Android
{
    public class SupportExtra : AndroidJavaProxy, ISupport
    {
        AndroidJavaObject m_client;

        public SupportExtra() : base("com.yovostudio.support.IPopups")
        {
            AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            m_client = new AndroidJavaObject("com.yovostudio.support.Support", activity, this);
        }

        public event Action<string> DialogEscape;
        public event Action<int, string> DialogClickBut;
        public event Action<int> TryQuitApp;

        public void ShowToast(int _showTime, string _message)
        {
            // The Java method called here is named ToastShow, not ShowToast.
            m_client.Call("ToastShow", _showTime, _message);
        }

        /// <summary>
        /// All three overloads call the same Java method name; the Java side's matching overload is
        /// chosen by the argument count of four, five or six strings.
        /// </summary>
        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes)
        {
            m_client.Call("ShowPopups", _callBackParams, _title, _mess, _butYes);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
        {
            m_client.Call("ShowPopups", _callBackParams, _title, _mess, _butYes, _butNo);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
        {
            m_client.Call("ShowPopups", _callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
        }

        public void ShowAppTryExit(int _language)
        {
            m_client.Call("ShowAppTryExit", _language);
        }

        #region interface

        public void OnDialogEscape(string _callBackParams)
        {
            // Without a subscriber the event is null, so the callback from Java is dropped.
            if (DialogEscape != null)
                DialogEscape(_callBackParams);
        }

        public void OnDialogClickBut(int _butIndex, string _callBackParams)
        {
            if (DialogClickBut != null)
                DialogClickBut(_butIndex, _callBackParams);
        }

        public void OnAppTryExit(int _result)
        {
            if (TryQuitApp != null)
                TryQuitApp(_result);
        }

        #endregion
    }
}

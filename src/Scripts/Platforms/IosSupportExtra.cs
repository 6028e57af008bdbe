/*
 * Implements ISupport for iOS by forwarding every show call to an IosBridgeTemp, which only writes
 * a log line, so no toast, popup or exit prompt appears. The events fire only when some caller
 * invokes OnDialogEscape, OnDialogClickBut or OnAppTryExit, each of which passes its arguments
 * straight to the subscribers.
 */
using System;
using UnityEngine;
using CyraTo.Common;

namespace CyraTo.Platforms.Ios
{
    public class SupportExtra : ISupport
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so it is non-null for the object's
        /// whole life.
        /// </summary>
        IosBridgeTemp m_client;

        public SupportExtra()
        {
			m_client = new IosBridgeTemp();
        }

        public event Action<string> DialogEscape;
        public event Action<int, string> DialogClickBut;
        public event Action<int> TryQuitApp;

        public void ShowToast(int _showTime, string _message)
        {
            m_client.ShowToast(_showTime, _message);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes)
        {
            m_client.ShowPopups(_callBackParams, _title, _mess, _butYes);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
        {
            m_client.ShowPopups(_callBackParams, _title, _mess, _butYes, _butNo);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
        {
            m_client.ShowPopups(_callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
        }

        public void ShowAppTryExit(int _language)
        {
            m_client.ShowAppTryExit(_language);
        }

        #region interface

        /// <summary>
        /// The null check skips raising when nobody has subscribed, so these can be called before
        /// any subscription without an exception.
        /// </summary>
        public void OnDialogEscape(string _callBackParams)
        {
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

/*
 * Registers as the Java-side ad notifier interface through AndroidJavaProxy, so the Android plugin
 * can call these methods by name when an ad event happens. Each callback body is empty, so those
 * calls return without raising any of the eight declared events and without using the banner
 * height.
 */
using UnityEngine;
using System;

namespace CyraTo.Platforms.Android
{
    public class AdUnitNotifierProxy : AndroidJavaProxy, CyraTo.Common.IAdUnitNotifier
    {
        /// <summary>
        /// The base constructor names the Java interface this proxy implements; it must match the
        /// plugin's interface name exactly for the plugin to accept the object.
        /// </summary>
        public AdUnitNotifierProxy() : base("com.yovoads.yovoplugin.IAdNotifier") 
        { }

        public event EventHandler<CyraTo.Common.EventParamsAd> AdLoaded;
        public event EventHandler<CyraTo.Common.EventParamsAd> AdFailedToLoad;
        public event EventHandler<CyraTo.Common.EventParamsAd> AdShowing;
        public event EventHandler<CyraTo.Common.EventParamsAd> AdShowError;
        public event EventHandler<CyraTo.Common.EventParamsAd> AdClosed;
        public event EventHandler<CyraTo.Common.EventParamsAd> AdLeavingApp;
        public event EventHandler<CyraTo.Common.EventParamsAd> AdStarted;
        public event EventHandler<CyraTo.Common.EventParamsAd> AdRewarded;

        #region interface

        public void OnBannerHeight(int _height)
        { }

        public void OnAdLoaded(int _network, int _adUnitIndex)
        { }

        public void OnAdFailedToLoad(int _network, int _adUnitIndex)
        { }

        public void OnAdShowing(int _network, int _adUnitIndex)
        { }

        public void OnAdShowError(int _network, int _adUnitIndex)
        { }

        public void OnAdClosed(int _network, int _adUnitIndex)
        { }

        public void OnAdLeavingApp(int _network, int _adUnitIndex)
        { }

        public void OnAdStarted(int _network, int _adUnitIndex)
        { }

        public void OnAdRewarded(int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob)
        { }

        #endregion
    }
}

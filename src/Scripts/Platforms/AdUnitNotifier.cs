using UnityEngine;
using System;

namespace CyraTo.Platforms.Android
{
    public class AdUnitNotifierProxy : AndroidJavaProxy, CyraTo.Common.IAdUnitNotifier
    {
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
        {
            if (AdLoaded != null)
                AdLoaded(this, new CyraTo.Common.EventParamsAd(_network, CyraTo.Common.AdUnitType.banner, _adUnitIndex));
        }

        public void OnAdFailedToLoad(int _network, int _adUnitIndex)
        {
            if (AdFailedToLoad != null)
                AdFailedToLoad(this, new CyraTo.Common.EventParamsAd(_network, CyraTo.Common.AdUnitType.banner, _adUnitIndex));
        }

        public void OnAdShowing(int _network, int _adUnitIndex)
        {
            if (AdShowing != null)
                AdShowing(this, new CyraTo.Common.EventParamsAd(_network, CyraTo.Common.AdUnitType.banner, _adUnitIndex));
        }

        public void OnAdShowError(int _network, int _adUnitIndex)
        {
            if (AdShowError != null)
                AdShowError(this, new CyraTo.Common.EventParamsAd(_network, CyraTo.Common.AdUnitType.banner, _adUnitIndex));
        }

        public void OnAdClosed(int _network, int _adUnitIndex)
        {
            if (AdClosed != null)
                AdClosed(this, new CyraTo.Common.EventParamsAd(_network, CyraTo.Common.AdUnitType.banner, _adUnitIndex));
        }

        public void OnAdLeavingApp(int _network, int _adUnitIndex)
        {
            if (AdLeavingApp != null)
                AdLeavingApp(this, new CyraTo.Common.EventParamsAd(_network, CyraTo.Common.AdUnitType.banner, _adUnitIndex));
        }

        public void OnAdStarted(int _network, int _adUnitIndex)
        {
            if (AdStarted != null)
                AdStarted(this, new CyraTo.Common.EventParamsAd(_network, CyraTo.Common.AdUnitType.reward, _adUnitIndex));
        }

        public void OnAdRewarded(int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob)
        {
            if (AdRewarded != null)
                AdRewarded(this, new CyraTo.Common.EventParamsAd(_network, CyraTo.Common.AdUnitType.reward, _adUnitIndex));
        }

        #endregion
    }
}

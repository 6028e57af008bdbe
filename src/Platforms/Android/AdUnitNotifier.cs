/*
 * Turns the Android plugin's raw int callbacks into typed events. Each On method passes its
 * matching event delegate and the three ints to OnEvent, which builds an EventParamsAd and raises
 * the event with this object as the sender. YSDK.GetNotifiers hands out new instances, and
 * Notifier subscribes to them.
 */
using System;
using CyraTo.Common;

namespace CyraTo.Platforms.Android
{
	/// <summary>
	/// Resolves to the Android interface in this namespace, which also makes the class a
	/// Common.IAdUnitNotifier.
	/// </summary>
	public class AdUnitNotifier : IAdUnitNotifier
	{
		public AdUnitNotifier ()
		{ }

		public event EventHandler<EventParamsAd> AdLoaded;
		public event EventHandler<EventParamsAd> AdFailedToLoad;
		public event EventHandler<EventParamsAd> AdShowing;
		public event EventHandler<EventParamsAd> AdShowError;
		public event EventHandler<EventParamsAd> AdClosed;
		public event EventHandler<EventParamsAd> AdLeavingApp;

		public event EventHandler<EventParamsAd> AdStarted;
		public event EventHandler<EventParamsAd> AdRewarded;

		public void OnAdLoaded (int _network, int _adUnitType, int _adUnitIndex)
		{
			OnEvent (AdLoaded,_network, _adUnitType, _adUnitIndex);
		}
		public void OnAdFailedToLoad (int _network, int _adUnitType, int _adUnitIndex)
		{
			OnEvent (AdFailedToLoad, _network, _adUnitType, _adUnitIndex);
		}
		public void OnAdShowing (int _network, int _adUnitType, int _adUnitIndex)
		{
			OnEvent (AdShowing, _network, _adUnitType, _adUnitIndex);
		}
		public void OnAdShowError (int _network, int _adUnitType, int _adUnitIndex)
		{
			OnEvent (AdShowError, _network, _adUnitType, _adUnitIndex);
		}
		public void OnAdClosed (int _network, int _adUnitType, int _adUnitIndex)
		{
			OnEvent (AdClosed, _network, _adUnitType, _adUnitIndex);
		}
		public void OnAdLeavingApp (int _network, int _adUnitType, int _adUnitIndex)
		{
			OnEvent (AdLeavingApp, _network, _adUnitType, _adUnitIndex);
		}

		public void OnAdStarted (int _network, int _adUnitType, int _adUnitIndex)
		{
			OnEvent (AdStarted, _network, _adUnitType, _adUnitIndex);
		}
		public void OnAdRewarded (int _network, int _adUnitType, int _adUnitIndex, string _keyAdmob, string _valueAdmob)
		{
			// The key and value are dropped, because EventParamsAd has no place for them.
			OnEvent (AdRewarded, _network, _adUnitType, _adUnitIndex);
		}

		private void OnEvent (EventHandler<EventParamsAd> action, int _network, int _adUnitType, int _adUnitIndex)
		{
			// With no subscribers the delegate is null and nothing is built. The delegate arrives
			// as a value, so handlers added during the call only see the next event.
			if (action != null)
			{
				// For example, (0, 2, 1) becomes admob, reward, index 1.
				EventParamsAd paramsAd = new EventParamsAd (_network, (AdUnitType)_adUnitType, _adUnitIndex);
				action (this, paramsAd);
	        }
		}
	}
}

/*
 * Shared ad types: the unit type enum, the event arguments raised for every ad event, the
 * configuration contract that AdUnitData meets, the eight-event interface every notifier exposes,
 * and a callback contract keyed only by network and index.
 */
using System;

namespace CyraTo.Common
{
	/// <summary>
	/// AdUnitNotifier casts raw ints to this enum: 0 is banner, 1 Interstitial, 2 reward and 3
	/// Native.
	/// </summary>
	public enum AdUnitType
	{
		banner,
		Interstitial,
		reward,
		Native,
	};

	/// <summary>
	/// Read-only to callers, because the values are fixed in the constructor and the setters are
	/// private.
	/// </summary>
	public class EventParamsAd : EventArgs
	{
		private AdUnitNetwork 		m_adUnitNetwork;
		private AdUnitType 			m_adUnitType;
		private int 				m_adUnitIndex;

		public EventParamsAd (int _adUnitNetwork, AdUnitType _adUnitType, int _adUnitIndex)
		{
			// The int is cast without a range check, so an unknown code becomes an unnamed enum
			// value.
			m_adUnitNetwork = (AdUnitNetwork)_adUnitNetwork;
			m_adUnitType = _adUnitType;
			m_adUnitIndex = _adUnitIndex;
		}

		public AdUnitNetwork s_adUnitNetwork
		{
			get { return m_adUnitNetwork; }
			private set { m_adUnitNetwork = value; }
		}

		public AdUnitType s_adUnitType
		{
			get { return m_adUnitType; }
			private set { m_adUnitType = value; }
		}

		public int s_adUnitIndex
		{
			get { return m_adUnitIndex; }
			private set { m_adUnitIndex = value; }
		}
	}

	public interface IAdUnitData
	{
		string GetUrlSite ();
		string GetUrlRate ();
		string GetUrlMoreGames ();

		string[] GetAdmobBanner ();
		string[] GetAdmobInterstitial ();
		string[] GetAdmobReward ();
		string[] GetAdmobNative ();
		
		string[] GetFacebookBanner ();
		string[] GetFacebookInterstitial ();

		string GetUnityAdsStore ();

		string GetChartboostIdApp ();
		string GetChartboostSignature ();
		
		string GetStoreIdentifier ();
	}

	public interface IAd
	{
		event EventHandler<EventParamsAd> AdLoaded;
		event EventHandler<EventParamsAd> AdFailedToLoad;
		event EventHandler<EventParamsAd> AdShowing;
		event EventHandler<EventParamsAd> AdShowError;
		event EventHandler<EventParamsAd> AdClosed;
		event EventHandler<EventParamsAd> AdLeavingApp;

		event EventHandler<EventParamsAd> AdStarted;
		event EventHandler<EventParamsAd> AdRewarded;
	}

	public interface IAdUnit : IAd
	{}

	/// <summary>
	/// Unlike the Android notifier, these callbacks carry no ad unit type; Dummy implements these
	/// signatures.
	/// </summary>
	public interface IAdUnitOn: IAd
	{
		void OnAdLoaded (int _network, int adUnitIndex);
		void OnAdFailedToLoad (int _network, int adUnitIndex);
		void OnAdShowing (int _network, int adUnitIndex);
		void OnAdShowError (int _network, int _adUnitIndex);
		void OnAdClosed (int _network, int adUnitIndex);
		void OnAdLeavingApp (int _network, int adUnitIndex);

		void OnAdStarted (int _network, int _adUnitIndex);
		void OnAdRewarded (int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob);
	}
}

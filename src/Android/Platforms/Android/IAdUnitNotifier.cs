/*
 * Android-side notifier contract. On top of the shared ad events, it declares one callback per
 * event that takes the network, ad unit type and index as plain ints, which AdUnitNotifier turns
 * into EventParamsAd events.
 */
using CyraTo.Common;

namespace CyraTo.Platforms.Android
{
    public interface IAdUnitNotifier : CyraTo.Common.IAdUnitNotifier
    {
		new void OnAdLoaded (int _network, int _adUnitType, int _adUnitIndex);
		new void OnAdFailedToLoad (int _network, int _adUnitType, int _adUnitIndex);
		new void OnAdShowing (int _network, int _adUnitType, int _adUnitIndex);
		new void OnAdShowError (int _network, int _adUnitType, int _adUnitIndex);
		new void OnAdClosed (int _network, int _adUnitType, int _adUnitIndex);
		new void OnAdLeavingApp (int _network, int _adUnitType, int _adUnitIndex);

		new void OnAdStarted (int _network, int _adUnitType, int _adUnitIndex);
		/// <summary>
		/// The two strings stop here, because AdUnitNotifier does not pass them on.
		/// </summary>
		new void OnAdRewarded (int _network, int _adUnitType, int _adUnitIndex, string _keyAdmob, string _valueAdmob);
    }
}

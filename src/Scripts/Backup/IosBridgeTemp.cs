/*
 * Mirrors the ad and support plugin calls, but every method only writes its name and arguments to
 * the Unity console through Log, with no native call behind it. The iOS SupportExtra holds one
 * instance and forwards its toast, popup and exit calls here, so on iOS those calls produce log
 * lines only. GetNotifiers returns null, so a caller cannot get back the notifiers passed to
 * SetNotifiers.
 */
using UnityEngine;

public class IosBridgeTemp
{
    /// <summary>
    /// Every message gets the same prefix, so ShowToast(2, "Hi") prints "IosBridgeTemp &lt;&gt;
    /// ShowToast  -&gt; 2 | Hi".
    /// </summary>
    void Log(string _logText)
    {
		UnityEngine.Debug.Log("IosBridgeTemp <> " + _logText);
    }

	#region plugins interface

    /// <summary>
    /// Only the call is logged; neither the account id nor the test flag is printed or stored.
    /// </summary>
    public void Init(string _dradetecAdsAccountId, bool _isTest)
    {
        Log("Init");
    }

	public void Start()
	{
		Log("Start");
	}

	public void Stop()
	{
		Log("Stop");
	}

	public void OnApplicationPause(bool _isPause)
	{
		Log("OnApplicationPause" + "  -> " + _isPause);
	}

    /// <summary>
    /// Logs just the network name from ToString; the app id and the four ad-unit arrays are never
    /// read, so null arrays pass without error.
    /// </summary>
    public void AddNetwork(CyraTo.Common.AdUnitNetwork _adNetwork, string _appId, string[] _bannerAdUnit, string[] _interstitialAdUnit, string[] _rewardedAdUnit, string[] _nativeAdUnit)
	{
        Log("AddNetwork" + "  -> " + _adNetwork.ToString());
	}

	public void SetNotifiers(CyraTo.Common.IAdUnitNotifier _notifierBanner, CyraTo.Common.IAdUnitNotifier _notifierInterstitial, CyraTo.Common.IAdUnitNotifier _notifierReward, CyraTo.Common.IAdUnitNotifier _notifierNative)
	{
		Log("SetNotifiers" + "  -> ");
	}

	/// <summary>
	/// Returns null on every call, since SetNotifiers keeps nothing.
	/// </summary>
	public CyraTo.Common.IAdUnitNotifier GetNotifiers()
	{
        return null;
	}

	//support

	public void ShowToast(int _showTime, string _message)
	{
		Log("ShowToast" + "  -> " + _showTime + " | " + _message);
	}

	public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes)
	{
		Log("ShowPopups" + "  -> " + _callBackParams + " | " + _title + " | " + _mess + " | " + _butYes);
	}

	public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
	{
		Log("ShowPopups" + "  -> " + _callBackParams + " | " + _title + " | " + _mess + " | " + _butYes + " | " + _butNo);
	}

	public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
	{
		Log("ShowPopups" + "  -> " + _callBackParams + " | " + _title + " | " + _mess + " | " + _butYes + " | " + _butNo + " | " + _butLaiter);
	}

	public void ShowAppTryExit(int _language)
	{
		Log("ShowAppTryExit" + "  -> " + _language);
	}

	public void SetGravity(int _gravity)
	{
		Log("SetGravity" + "  -> " + _gravity);
	}

	public void SetBackground(bool _isBackgraundShow)
	{
		Log("SetBackground" + "  -> " + _isBackgraundShow);
	}

	public void SetBackgroundColor(string _color)
	{
		Log("SetBackgroundColor" + "  -> " + _color);
	}

	//ad

	public void ShowBanner()
	{
		Log("ShowBanner");
	}

	public void HideBanner()
	{
		Log("HideBanner");
	}

	public void ShowInterstitial()
	{
		Log("ShowInterstitial");
	}

	public void SetInterstitialPeriod(int _interstitialPeriodShow)
    {
		Log("SetInterstitialPeriod" + "  -> " + _interstitialPeriodShow);
	}

	public void ShowRewarded()
	{
		Log("ShowRewarded");
	}

	#endregion
}

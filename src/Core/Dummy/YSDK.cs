using UnityEngine;

using CyraTo.Common;
using CyraTo.Platforms.Android;
using CyraTo.Platforms.iOS;

namespace CyraTo.Core
{
	public static class YSDK
	{
		public static AndroidJavaObject m_sdkA;
		public static IosBridgeTemp m_sdkI;
		public static Dummy m_dummy;

		public static Support mc_support;

		public static bool m_isInit;

		public static bool Init (string _dradetecAdsAccountId, bool _isTest)
		{
			return false;
		}

		public static void Start ()
		{
			if (m_isInit)
			{
				m_sdkA.Call ("Start");
			}
		}

		public static void Stop ()
		{
			if (m_isInit)
			{
				m_sdkA.Call ("Stop");
			}
		}

		public static void OnApplicationPause (bool _isPause)
		{
			if (m_isInit)
			{
				m_sdkA.Call ("OnApplicationPause", _isPause);
			}
		}

		public static void AddNetwork (AdUnitNetwork _adNetwork, string _appId, string[]_bannerAdUnit, string[] _interstitialAdUnit, string[] _rewardedAdUnit, string[] _nativeAdUnit)
		{
		}

		public static void SetNotifiers (Common.IAdUnitNotifier _notifierBanner, Common.IAdUnitNotifier _notifierInterstitial, Common.IAdUnitNotifier _notifierReward)
		{
			if (m_isInit)
			{
				m_sdkA.Call ("SetNotifiers", _notifierBanner, _notifierInterstitial, _notifierReward, null);
			}
		}

		public static Common.IAdUnitNotifier GetNotifiers ()
		{
			if (m_isInit)
			{
				return new AdUnitNotifier ();
			}

			return null;
		}

		public static AdUnitData GetAdUnitPlatform (GameObject _obj)
		{
			return _obj.GetComponent <AndroidExtra> ();
		}


		public static void SupportCreate ()
		{
		}

		public static void ToastShow (int _showTime, string _message)
		{
		}

		public static void PopupsShow (string _callBackParams, string _title, string _mess, string _butYes)
		{
		}
		public static void PopupsShow (string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
		{
		}
		public static void PopupsShow (string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
		{
		}

		public static void ShowAppTryExit ()
		{
			if (mc_support != null)
			{
				mc_support.ShowAppTryExit ();
			}
		}

		public static void BannerSetGravity (YManager.BannerGravity _gravity)
		{
		}

		public static void BannerSetBackground (bool _isBackgraundShow)
		{
		}

		public static void BannerSetBackgroundColor (string _color)
		{
		}

		public static void BannerShow ()
		{
		}

		public static void BannerHide ()
		{
		}

		public static void InterstitialShow ()
		{
		}

		public static void InterstitialSetPeriod (int _interstitialPeriodShow)
		{
		}

		public static void RewardShow (GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue)
		{
		}
	}
}

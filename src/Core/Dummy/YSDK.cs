/*
 * Static facade for the ad and support calls. Lifecycle calls and notifier hookup go to the Java
 * object m_sdkA and run only while m_isInit is true; Init returns false and sets nothing, so that
 * flag stays as other code leaves it. Ad, banner, toast and popup calls go straight to the logging
 * Dummy instance. The exit dialog needs SupportCreate to have built mc_support first.
 */
using UnityEngine;

using CyraTo.Common;
using CyraTo.Platforms.Android;
using CyraTo.Platforms.iOS;

namespace CyraTo.Core
{
	public static class YSDK
	{
		/// <summary>
		/// Used only by the calls guarded by m_isInit.
		/// </summary>
		public static AndroidJavaObject m_sdkA;
		public static IosBridgeTemp m_sdkI;
		/// <summary>
		/// Created when the class is first used; its constructor logs "YSDK .ctor".
		/// </summary>
		public static Dummy m_dummy = new Dummy ("YSDK");

		public static Support mc_support;

		public static bool m_isInit;

		/// <summary>
		/// Ignores both arguments.
		/// </summary>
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
			m_dummy.AddNetwork (_adNetwork, _appId, _bannerAdUnit, _interstitialAdUnit, _rewardedAdUnit, _nativeAdUnit);
		}

		public static void SetNotifiers (Common.IAdUnitNotifier _notifierBanner, Common.IAdUnitNotifier _notifierInterstitial, Common.IAdUnitNotifier _notifierReward)
		{
			if (m_isInit)
			{
				// The fourth slot, for native, is always passed as null.
				m_sdkA.Call ("SetNotifiers", _notifierBanner, _notifierInterstitial, _notifierReward, null);
			}
		}

		/// <summary>
		/// Returns a fresh AdUnitNotifier on every call, or null while m_isInit is false.
		/// </summary>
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
			// GetComponent returns null when the object has no AndroidExtra.
			return _obj.GetComponent <AndroidExtra> ();
		}


		public static void SupportCreate ()
		{
			// Must run before ShowAppTryExit, which does nothing while mc_support is null. Dummy
			// serves as the ISupport client.
			mc_support = new Support (m_dummy);
		}

		/// <summary>
		/// Goes to Dummy directly rather than through mc_support, so it works without
		/// SupportCreate.
		/// </summary>
		public static void ToastShow (int _showTime, string _message)
		{
			m_dummy.ShowToast (_showTime, _message);
		}

		public static void PopupsShow (string _callBackParams, string _title, string _mess, string _butYes)
		{
			m_dummy.ShowPopups (_callBackParams, _title, _mess, _butYes);
		}
		public static void PopupsShow (string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
		{
			m_dummy.ShowPopups (_callBackParams, _title, _mess, _butYes, _butNo);
		}
		public static void PopupsShow (string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
		{
			m_dummy.ShowPopups (_callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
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
			// Top maps to TOP_CENTER, and any value not listed falls through to BOTTOM_CENTER.
			switch (_gravity)
			{
				case YManager.BannerGravity.Top: m_dummy.BannerSetGravity (AdBannerGravity.TOP_CENTER); break;
				case YManager.BannerGravity.TopLeft: m_dummy.BannerSetGravity (AdBannerGravity.TOP_LEFT); break;
				case YManager.BannerGravity.TopRight: m_dummy.BannerSetGravity (AdBannerGravity.TOP_RIGHT); break;
				case YManager.BannerGravity.BottomLeft: m_dummy.BannerSetGravity (AdBannerGravity.BOTTOM_LEFT); break;
				case YManager.BannerGravity.BottomRight: m_dummy.BannerSetGravity (AdBannerGravity.BOTTOM_RIGHT); break;
				default: m_dummy.BannerSetGravity (AdBannerGravity.BOTTOM_CENTER); break;
			}
		}

		public static void BannerSetBackground (bool _isBackgraundShow)
		{
			m_dummy.BannerSetBackground (_isBackgraundShow);
		}

		public static void BannerSetBackgroundColor (string _color)
		{
			m_dummy.BannerSetBackgroundColor (_color);
		}

		public static void BannerShow ()
		{
			m_dummy.BannerShow ();
		}

		public static void BannerHide ()
		{
			m_dummy.BannerHide ();
		}

		public static void InterstitialShow ()
		{
			m_dummy.InterstitialShow ();
		}

		public static void InterstitialSetPeriod (int _interstitialPeriodShow)
		{
			m_dummy.InterstitialSetPeriod (_interstitialPeriodShow);
		}

		public static void RewardShow (GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue)
		{
			// Dummy reports success to the callback immediately, without showing anything.
			m_dummy.RewardShow (_parentObj, _methodCallback, _rewardKey, _rewardValue);
		}
	}
}

/*
 * Inspector-backed ad configuration: a MonoBehaviour holding ad unit IDs per network, grouped into
 * low, medium and high tiers where a network has several, plus Unity Ads, Chartboost and store
 * values. Getters hand the IDs out as arrays in that tier order. Subclasses supply the site, rate
 * and more-games URLs for their store.
 */
using UnityEngine;

namespace CyraTo.Common
{
	abstract public class AdUnitData : MonoBehaviour, IAdUnitData 
	{
		/// <summary>
		/// Header only adds a label above the next field in the Inspector and holds no data.
		/// </summary>
		[Header ("---------------------AdUnitPrice")]
		[SerializeField] string m_admobBannerLow;
		[SerializeField] string m_admobBannerMedium;
		[SerializeField] string m_admobBannerHigh;
		[Header ("---------------------")]

		[SerializeField] string m_admobInterstitialLow;
		[SerializeField] string m_admobInterstitialMedium;
		[SerializeField] string m_admobInterstitialHigh;
		[Header ("---------------------")]

		[SerializeField] string m_admobReward;
		[Header ("---------------------")]

		[SerializeField] string m_facebookBannerLow;
		[SerializeField] string m_facebookBannerMedium;
		[SerializeField] string m_facebookBannerHigh;
		[Header ("---------------------")]

		[SerializeField] string m_facebookInterstitialLow;
		[SerializeField] string m_facebookInterstitialMedium;
		[SerializeField] string m_facebookInterstitialHigh;
		[Header ("---------------------")]

		[SerializeField] string m_unityIdAdsStore;
		[Header ("---------------------")]

		[SerializeField] string m_chartboostIdApp;
		[SerializeField] string m_chartboostSignature;
		[Header ("---------------------")]

		[SerializeField] string m_storeIdentifier;

		abstract public string GetUrlSite ();
		abstract public string GetUrlRate ();
		abstract public string GetUrlMoreGames ();

		/// <summary>
		/// Builds a new array on each call, so callers can change it without touching the fields.
		/// The order is always low, medium, high.
		/// </summary>
		public string[] GetAdmobBanner ()
		{
			return new string[] { m_admobBannerLow, m_admobBannerMedium, m_admobBannerHigh };
		}
		public string[] GetAdmobInterstitial ()
		{
			return new string[] { m_admobInterstitialLow, m_admobInterstitialMedium, m_admobInterstitialHigh };
		}
		public string[] GetAdmobReward ()
		{
			// A single entry, since there is one reward unit ID.
			return new string[] { m_admobReward };
		}
		public string[] GetAdmobNative ()
		{
			// One empty entry rather than an empty array, so callers get a length of 1.
			return new string[] { string.Empty };
		}

		public string[] GetFacebookBanner ()
		{
			return new string[] { m_facebookBannerLow, m_facebookBannerMedium, m_facebookBannerHigh };
		}
		public string[] GetFacebookInterstitial ()
		{
			return new string[] { m_facebookInterstitialLow, m_facebookInterstitialMedium, m_facebookInterstitialHigh };
		}

		public string GetUnityAdsStore ()
		{
			return m_unityIdAdsStore;
		}

		public string GetChartboostIdApp ()
		{
			return m_chartboostIdApp;
		}
		public string GetChartboostSignature ()
		{
			return m_chartboostSignature;
		}

		/// <summary>
		/// AndroidAdConfig and IosExtra override this and build the value from their app ID, so for
		/// them the serialized field is not returned.
		/// </summary>
		public virtual string GetStoreIdentifier ()
		{
			return m_storeIdentifier;
		}
		protected void SetStoreIdentifier (string _storeIdentifier)
		{
			m_storeIdentifier = _storeIdentifier;
		}
	}
}

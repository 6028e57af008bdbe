/*
 * A value type that groups, for iOS, one notifier and one configuration per ad kind plus the
 * support client, all filled in by a single constructor call.
 */
using CyraTo.Common;
using CyraTo.Platforms.iOS;

namespace CyraTo.Platforms.iOS
{
	public struct IosBridge
	{
		public IosBridge ( 
			IAdUnitNotifier notifyBanner, 	IAdUnitData iOSAdConfigBanner, 
			IAdUnitNotifier notifyInterstitial, IAdUnitData iOSAdConfigInterstitial, 
			IAdUnitNotifier notifyReward, IAdUnitData iOSAdConfigReward,
			ISupport support)
		{
			NotifierBanner = notifyBanner;
			AdConfigBanner = iOSAdConfigBanner;

			NotifierInterstitial = notifyInterstitial;
			AdConfigInterstitial = iOSAdConfigInterstitial;

			NotifierReward = notifyReward;
			AdConfigReward = iOSAdConfigReward;

			Support = support;
		}

		/// <summary>
		/// The fields hold references, so copying the struct shares the same notifier and
		/// configuration objects.
		/// </summary>
		public IAdUnitNotifier NotifierBanner;
		public IAdUnitData AdConfigBanner;

		public IAdUnitNotifier NotifierInterstitial;
		public IAdUnitData AdConfigInterstitial;

		public IAdUnitNotifier NotifierReward;
		public IAdUnitData AdConfigReward;

		public ISupport Support;
	}
}

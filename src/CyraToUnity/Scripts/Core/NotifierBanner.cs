/*
 * Banner listener whose overrides are all empty. The base constructor subscribes the six main
 * banner events, which are then ignored, and AdStarted and AdRewarded keep the base no-ops.
 */
using CyraTo.Common;

namespace CyraTo.Core
{
	public class NotifierBanner : Common.Notifier
	{
		public static int m_height;

		public override void OnAdLoaded (object _sender, EventParamsAd _paramsAd)
		{
		}
		public override void OnAdFailedToLoad (object _sender, EventParamsAd _paramsAd)
		{
		}
		public override void OnAdShowing (object _sender, EventParamsAd _paramsAd)
		{
		}
		public override void OnAdLeavingApp (object _sender, EventParamsAd _paramsAd)
		{
		}
		public override void OnAdClosed (object _sender, EventParamsAd _paramsAd)
		{
		}
		public override void OnAdShowError (object _sender, EventParamsAd _paramsAd)
		{
		}
	}
}

/*
 * iOS store configuration: the site and store ID come from m_appUidiOS, the rate link is whatever
 * m_rateUsIOS holds, and the more-games link is fixed.
 */
using UnityEngine;

using CyraTo.Common;

namespace CyraTo.Platforms.iOS
{
	public class IosExtra : AdUnitData
	{
		public const string SITE 			= "appstore";

		[Header ("iOS AdConfig")]
		[SerializeField] string m_appUidiOS;

		[SerializeField] string m_rateUsIOS;

		public override string GetUrlSite ()
		{
			return m_appUidiOS;
		}

		public override string GetUrlRate ()
		{
			return m_rateUsIOS;
		}

		public override string GetUrlMoreGames ()
		{
			return "itms://itunes.com/apps/TopFreeApps"; 
		}

		public override string GetStoreIdentifier ()
		{
			// Appends the app ID to the App Store prefix.
			return "itms-apps://itunes.apple.com/app/id" + m_appUidiOS;
		}
	}
}

/*
 * Android store configuration built from the package ID held in m_appUidAndroid.
 */
using UnityEngine;

using CyraTo.Common;

namespace CyraTo.Platforms.Android
{
	public class AndroidAdConfig : AdUnitData
	{
		public const string SITE 			= "andoidmarket";

		[Header ("Android AdConfig")]
		[SerializeField] string m_appUidAndroid;

		public override string GetUrlSite ()
		{
			// Returns the raw package ID, not a full address.
			return m_appUidAndroid;
		}

		public override string GetUrlRate ()
		{
			// Opens the app's details page through the store scheme rather than the web.
			return "market://details?id=" + m_appUidAndroid;;
		}

		public override string GetUrlMoreGames ()
		{
			return "https://play.google.com/store/apps/collection/cluster?clp=igM4ChUSD3RvcGZyZWVhcHBDbXNfdjEYARITDQd_V0EQQV4YAToDCgE0MAA=:S:ANO1ljIsVk0&gsr=ChyKAxkIElUKD3RvcGZyZWVhcHBDbXNfdjESD0VOVEVSVEFJTk1FTlRfMhEBDOICBg1yRE0BCgEx:S:ANO1ljInXvU"; 
		}

		public override string GetStoreIdentifier ()
		{
			// The web details page, which overrides the serialized value from AdUnitData.
			return "https://play.google.com/store/apps/details?id=" + m_appUidAndroid;
		}
	}
}

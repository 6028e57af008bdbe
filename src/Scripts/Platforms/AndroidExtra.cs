/*
 * Supplies Android store data and store links, keying the site and rating links to the app's
 * bundle identifier.
 */
using CyraTo.Common;
using UnityEngine;

namespace CyraTo.Platforms.Android
{
    public class AndroidExtra : AdUnitData
    {
        public static bool m_isAdmobBanner;
        public static bool m_isAdmobInterstitial;
        public static bool m_isfacebookBanner;
        public static bool m_isfacebookInterstitial;

        #region unity functions

        /// <summary>
        /// Only on an Android player does Start sync the stored identifier; the returned value is
        /// discarded.
        /// </summary>
        void Start()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                GetStoreIdentifier();
            }
        }

        #endregion

        #region main functions

        /// <summary>
        /// Whenever the stored value is empty or differs from Application.identifier it is
        /// overwritten with it, so the result follows the running app's identifier.
        /// </summary>
        public override string GetStoreIdentifier()
        {
            if (base.GetStoreIdentifier() == string.Empty || base.GetStoreIdentifier() != Application.identifier)
                SetStoreIdentifier(Application.identifier);

            return base.GetStoreIdentifier();
        }

        public override string GetUrlSite()
        {
            return "http://games.example/game/" + GetStoreIdentifier();
        }

        public override string GetUrlRate()
        {
            return "market://details?id=" + GetStoreIdentifier();
        }

        /// <summary>
        /// Unlike the other links, this one does not depend on the identifier.
        /// </summary>
        public override string GetUrlMoreGames()
        {
            return "market://search?q=pub:Games from DradetecGames !";
        }

        #endregion
    }
}

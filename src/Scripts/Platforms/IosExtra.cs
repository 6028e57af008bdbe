/*
 * Supplies iOS store data and links built from a numeric App Store id, checking the id's format
 * each time it is read.
 */
using UnityEngine;
using CyraTo.Common;

namespace CyraTo.Platforms.Ios
{
    public class IosExtra : AdUnitData
    {
        #region unity functions

        void Start()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                GetStoreIdentifier();
            }
        }

        #endregion

        #region main functions

        /// <summary>
        /// Only logs problems and never changes the value: an empty id logs one error, and
        /// otherwise anything not exactly ten characters long or failing long.TryParse logs
        /// another; "1234567890" passes silently, "12345" logs.
        /// </summary>
        public override string GetStoreIdentifier()
        {
            if(base.GetStoreIdentifier() == string.Empty)
            {
                Debug.LogError("Ios Store Identifier is empty");
            }
            else
            {
                long result;
                bool succes = long.TryParse(base.GetStoreIdentifier(), out result);

                if (!succes || base.GetStoreIdentifier().Length != 10)
                    Debug.LogError("Ios Store Identifier not correction");
            }
                
            return base.GetStoreIdentifier();
        }

        public override string GetUrlSite()
        {
            return "http://games.example/ios/" + GetStoreIdentifier();
        }

        public override string GetUrlRate()
        {
            return "itms-apps://itunes.apple.com/app/id" + GetStoreIdentifier();
        }

        /// <summary>
        /// There is no more-games link here, so callers get an empty string.
        /// </summary>
        public override string GetUrlMoreGames()
        {
            return string.Empty;
        }

        #endregion
    }
}

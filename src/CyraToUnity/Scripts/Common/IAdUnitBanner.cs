/*
 * Banner placement codes and the banner control contract. YSDK maps its own gravity choices onto
 * these values before handing them to Dummy.
 */
namespace CyraTo.Common
{
	public enum AdBannerGravity
	{
		BOTTOM_CENTER	= 81,
		BOTTOM_LEFT		= 83,
		BOTTOM_RIGHT	= 85,

		CENTER			= 17,
		CENTER_LEFT		= 19,
		CENTER_RIGHT	= 21,

		TOP_CENTER		= 49,
		TOP_LEFT		= 51,
		TOP_RIGHT		= 53,
	};

	public interface IAdUnitBanner : IAdUnit
	{
		void BannerSetGravity (AdBannerGravity _gravity);

		void BannerSetBackground (bool _isShow);
		void BannerSetBackgroundColor (string _color);

		void BannerShow ();
		void BannerHide ();
	}
}

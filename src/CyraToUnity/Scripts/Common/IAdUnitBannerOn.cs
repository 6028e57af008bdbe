/*
 * Banner callbacks, plus a banner height that can be stored and queried.
 */
namespace CyraTo.Common
{
	public interface IAdUnitBannerOn : IAdUnitOn
	{
		int height { get; set; }
		int GetBannerHeight ();
	}
}

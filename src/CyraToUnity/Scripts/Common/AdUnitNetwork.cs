/*
 * Ad network codes; EventParamsAd casts raw ints into this enum, with None as -1.
 */
namespace CyraTo.Common
{
	public enum AdUnitNetwork
	{
		None = -1,
		admob = 0,
		facebook = 1,
		unity = 2,
		chartboost = 3,
	};
}

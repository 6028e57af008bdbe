namespace CyraTo.Common
{
	public enum AdUnitNetwork
	{
		None = -1,
		Admob = 0,
		Facebook = 1,
		Unity = 2,
		Chartboost = 3,
	};
}

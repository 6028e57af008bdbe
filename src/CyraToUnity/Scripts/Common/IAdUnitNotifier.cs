/*
 * Common notifier type; it adds nothing to the shared ad events.
 */
namespace CyraTo.Common
{
	public interface IAdUnitNotifier : IAdUnit
	{
	}
}

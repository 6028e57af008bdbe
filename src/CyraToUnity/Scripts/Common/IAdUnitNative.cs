/*
 * Native ad contract that carries only the shared ad events.
 */
namespace CyraTo.Common
{
	public interface IAdUnitNative : IAdUnit
	{
	}
}

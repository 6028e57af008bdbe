/*
 * Interstitial contract: show one ad, and set the show period.
 */
namespace CyraTo.Common
{
	public interface IAdUnitInterstitial : IAdUnit
	{
		void InterstitialShow ();
		void InterstitialSetPeriod (int _interstitialPeriodShow);
	}
}

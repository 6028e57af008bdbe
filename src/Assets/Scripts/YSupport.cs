/*
 * Gates ad calls through a static flag. AdsHide(true) turns interstitials off for the rest of the
 * run and hides the banner; AdsHide(false) does nothing.
 */
using UnityEngine;

public class YSupport : MonoBehaviour {
	public static bool m_isAds = true;
	
	public static void InterstitialShow() {
		if(m_isAds) {
    		YManager.InterstitialShow();
		}
	}
	public static void AdsHide(bool _isOpen) {
		if(_isOpen) {
				m_isAds = false;
			YManager.BannerHide();
		}
	}
}

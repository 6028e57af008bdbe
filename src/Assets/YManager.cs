using UnityEngine;
using CyraTo.Common;
using CyraTo.Core;

/// <summary>
/// Singleton wrapper over YSDK. The instance comes from the _YManager prefab, with its settings
/// taken from the Inspector.
/// </summary>
public class YManager : MonoBehaviour {
	// ============================================
	private static YManager mc_this = null;

// ID-аккаунта для межпромо рекламы
	[SerializeField] private string m_dradetecAdsAccountId;

// Facebook app id
	[SerializeField] private string m_facebookAppId;

// Состояние активности рекламных блоков AdMob
	[SerializeField] private bool m_isAdmob;

// Состояние активности рекламных блоков Facebook
	[SerializeField] private bool m_isFacebook;

// Состояние активности рекламных блоков UnityAds
	[SerializeField] private bool m_isUnityAds;

// Состояние активности рекламных блоков Chartboost
	[SerializeField] private bool m_isChartboost;

// Позиция размещения баннера
	public enum BannerGravity {
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		ApplyFromSite,
	}
	[SerializeField] private BannerGravity m_bannerGravity = BannerGravity.Bottom;

// Старт показа баннера во время создания YManager
	[SerializeField] private bool m_bannerStartAwake;

// Создает фон под баннером, для перекрытия пространства
	[SerializeField] private bool m_bannerIsBackgraund;

// Цвет фона
	[SerializeField] private Color m_bannerBackgraungColor;

// Период показа межстраничных блоков (раз в N секунд)
	[SerializeField] private int m_interstitialPeriodShow;

// Передача состояния баннера
	[SerializeField] private bool m_isBannerCallback;

// Передача состояния межстраничных блоков
	[SerializeField] private bool m_isInterstitialCallback;

// Передача состояния вознаграждающих блоков
	[SerializeField] private bool m_isRewardCallback;

// Передача состояния нативных блоков
	[SerializeField] private bool m_isNativeCallback;

// Идентификаторы блоков рекламного сервиса
	private static AdUnitData m_adUnitData;
	// ============================================
	/**
	 * Создание объекта.
	 */
	public static bool Create() {
		// Only the first call builds the instance and returns true. Later calls return false and
		// change nothing.
		if(mc_this == null) {
			// Needs a prefab named _YManager under a Resources folder, carrying a YManager
			// component.
			GameObject l_gameObject = Instantiate(Resources.Load("_YManager")) as GameObject;
			l_gameObject.name       = "_YManager";
			// Kept across scene loads, so the static reference stays valid.
			DontDestroyOnLoad(l_gameObject);

			mc_this = l_gameObject.GetComponent<YManager>();
			// Init runs right away and keeps the screen awake for the whole session.
			// YSDK.SupportCreate runs even if YSDK.Init fails, while networks, notifiers, banner
			// setup and YSDK.Start happen only on success.
			mc_this.Init();

			Debug.LogWarning("Create _YManager ...");
			return true;
		}
		return false;
	}
	// --------------------------------------------
	/**
	 * Вызов данного метода выполняется по момент создания объекта.
	 */
	private void Init() {
		// Запретить переход в спящий режим (-1 бесконечно, 0 минимальный)
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Инициализация идентификатора блоков конкретной платформы
		m_adUnitData = YSDK.GetAdUnitPlatform(gameObject);

		// Инициализация YSDK
		if(YSDK.Init(m_dradetecAdsAccountId, false)) {
		// Добавление зарегистрированных алиансов
			if(m_isAdmob) {
				// Networks, then notifiers, then banner and interstitial settings are all applied
				// before YSDK.Start, and the banner is shown only after it. A callback flag left
				// off passes null for that notifier.
				YSDK.AddNetwork(AdUnitNetwork.admob, null,
				m_adUnitData.GetAdmobBanner(), m_adUnitData.GetAdmobInterstitial(), m_adUnitData.GetAdmobReward(), m_adUnitData.GetAdmobNative());
			}
			// Facebook passes no reward or native units, and Unity Ads gets only its store id.
			if(m_isFacebook) {
				YSDK.AddNetwork(AdUnitNetwork.facebook, m_facebookAppId,
				m_adUnitData.GetFacebookBanner(), m_adUnitData.GetFacebookInterstitial(), null, null);
			}
			if(m_isUnityAds) {
				YSDK.AddNetwork(AdUnitNetwork.unity, m_adUnitData.GetUnityAdsStore(), null, null, null, null);
			}
			if(m_isChartboost) {
				// App id and signature travel as one string joined by '|'.
				YSDK.AddNetwork(AdUnitNetwork.chartboost,
				m_adUnitData.GetChartboostIdApp()+"|"+m_adUnitData.GetChartboostSignature(), null, new string[]{"Default"}, new string[]{"Default"}, null);
			}

		// Регистрация для получения  обратного вызова при состоянии баннера
			YSDK.SetNotifiers(m_isBannerCallback ? new NotifierBanner().mc_notifier : null,
				m_isInterstitialCallback ? new NotifierInterstitial().mc_notifier : null,
				m_isRewardCallback ? new NotifierReward().mc_notifier : null);

		// Установка позиции баннера (переопределения настроек, установленные на сайте)
			if(m_bannerGravity != BannerGravity.ApplyFromSite) {
				// ApplyFromSite skips this call, leaving the position configured on the site.
				BannerSetGravity(m_bannerGravity);
			}

		// Настройка параметров Interstitial
			YSDK.InterstitialSetPeriod(m_interstitialPeriodShow);

		// Инициализация расширенных функций
		// Создает фон под баннером, для перекрытия пространства
			BannerSetBackground(m_bannerIsBackgraund);
			// The colour is sent only when the background is on.
			if(m_bannerIsBackgraund) {
				BannerSetBackgroundColor(m_bannerBackgraungColor);
			}

		// Запуск YSDK
			YSDK.Start();

		// Загрузка и отображение баннера при старте приложения
			if(m_bannerStartAwake) {
				BannerShow();
			}
		}
		// Старт поддержки

		YSDK.SupportCreate();
	}
	// --------------------------------------------
	/**
	 * Ссылка на метод Unity3D - вызывается при изменении состояния паузы
	 */
	private void OnApplicationPause(bool _isPause) {
		YSDK.OnApplicationPause(_isPause);
	}
	// ============================================
	/**
	 * Установка позиции отображения баннера.
	 */
	public static void BannerSetGravity(BannerGravity _gravity) {
		// These wrappers forward straight to YSDK, with no instance check.
		YSDK.BannerSetGravity(_gravity);
	}
	// --------------------------------------------
	/**
	 * Установка фона под баннером, для перекрытия пространства.
	 */
	public static void BannerSetBackground(bool _isShow) {
		YSDK.BannerSetBackground(_isShow);
	}
	// --------------------------------------------
	/**
	 * Установка цвета фона, под баннером, для перекрытия пространства.
	 */
	public static void BannerSetBackgroundColor(Color _color) {
		YSDK.BannerSetBackgroundColor(
			Extra.GetColorConversion(_color)
		);
	}
	// --------------------------------------------
	/**
	 * Старт показа баннера.
	 */
	public static void BannerShow() {
		YSDK.BannerShow();
	}
	// --------------------------------------------
	/**
	 * Скрытие баннера.
	 */
	public static void BannerHide() {
		YSDK.BannerHide();
	}
	// --------------------------------------------
	/**
	 * Показ межстраничного блока.
	 */
	public static void InterstitialShow() {
		YSDK.InterstitialShow();
	}
	// --------------------------------------------
	/**
	 * Установка периода показа межстраничных блоков.
	 */
	public static void InterstitialSetPeriod(int _interstitialPeriodShow) {
		YSDK.InterstitialSetPeriod(_interstitialPeriodShow);
	}
	// --------------------------------------------
	/**
	 * Показ вознаграждающего рекламного блока.
	 */
	public static void RewardShow(GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue) {
		YSDK.RewardShow(_parentObj, _methodCallback, _rewardKey, _rewardValue);
	}
	// --------------------------------------------
	/**
	 * Установка и показ Toast сообщения.
	 */
	public static void ToastShow(int _showTime, string _message) {
		YSDK.ToastShow(_showTime, _message);
	}
	// ============================================
	/**
	 * Установка и показ Popups сообщения.
	 */
	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes) {
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes);
	}

	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes, string _butNo) {
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes, _butNo);
	}

	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter) {
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
	}
	// ============================================
	/**
	 * Перейти к разделу Rate App.
	 */
	public static void RateApp() {
		// m_adUnitData is set only by Init, so these links do nothing before Create.
		if(mc_this != null) {
			Application.OpenURL(m_adUnitData.GetUrlRate());
		}
	}
	// --------------------------------------------
	/**
	 * Перейти к разделу Site.
	 */
	public static void OpenSite() {
		if(mc_this != null) {
			Application.OpenURL(m_adUnitData.GetUrlSite());
		}
	}
	// --------------------------------------------
	/**
	 * Перейти к разделу More Games.
	 */
	public static void MoreGames() {
		if(mc_this != null) {
			Application.OpenURL(m_adUnitData.GetUrlMoreGames());
		}
	}
	// --------------------------------------------
	/**
	 * Попытка выхода из приложения, отображает баннер, со списком других приложений.
	 */
	public static void AppTryExit() {
		YSDK.ShowAppTryExit();
	}
	// --------------------------------------------
	/**
	 * Выход из приложения.
	 */
	public static void AppExit() {
		// YSDK is stopped before the application quits.
		YSDK.Stop();
		Application.Quit();
	}

}

/*
 * Static shortcuts over the KKSDK AdsManager singleton for ad setup, showing and hiding ads,
 * checking ad availability, callbacks and analytics. Each method reads AdsManager.instance at call
 * time and keeps no state of its own. The callback setters replace rather than append: each clears
 * the event before subscribing.
 */
using UnityEngine;
using UnityEngine.Events;
using KKSDK;

namespace AdsMethod
{
    public class AdsRoot
    {
		/// <summary>
		/// 插屏回调
		/// </summary>
		/// <param name="_callback"></param>
		public static void InterstitialCloseAddAction(UnityAction _callback)
		{
			// Clearing first means a second call discards the earlier callback, so only the latest
			// handler set here stays attached.
			AdsManager.instance.onInterstitialClose = null;
			AdsManager.instance.onInterstitialClose += _callback;
		}
		public static void InterstitialCloseRemoveAction(UnityAction _callback)
		{
			// Needs the same delegate passed to the add method; any other delegate leaves the
			// event unchanged.
			AdsManager.instance.onInterstitialClose -= _callback;
		}
		/// <summary>
		/// 奖励视频回调
		/// </summary>
		/// <param name="_callback"></param>
		public static void RewardCompleteAddAction(UnityAction _callback)
		{
			AdsManager.instance.onRewardComplete = null;
			AdsManager.instance.onRewardComplete += _callback;
		}
		public static void RewardCompleteRemoveAction(UnityAction _callback)
		{
			AdsManager.instance.onRewardComplete -= _callback;
		}
		public static bool IsAvailableInterstitial()
		{
			return AdsManager.instance.IsAvailableInterstitial();
		}
		public static bool IsAvailableReward()
		{
			return AdsManager.instance.IsAvailableRewardVideo();
		}
		/// <summary>
		/// 展示插屏
		/// </summary>
		public static void ShowInterstitialAds()
        {
            AdsManager.instance.ShowInterstitial();
        }
		/// <summary>
		/// 展示奖励视频
		/// </summary>
		public static void ShowRewardAds()
		{
			AdsManager.instance.ShowRewardVideo("");
		}
        /// <summary>
        /// 广告SDK初始化
        /// </summary>
		public static void InitAdsSDK()
        {
            AdsManager.instance.Init();
        }
		/// <summary>
		/// 展示banner
		/// </summary>
		public static void ShowBannerAd()
        {
            AdsManager.instance.ShowBanner(false);
        }

        public static void OnBannerImpression(UnityAction _callback)
        {
            // Same clear-then-subscribe replacement as the other setters, with no matching removal
            // method.
            AdsManager.instance.onBannerImpression = null;
            AdsManager.instance.onBannerImpression += _callback;
        }
		/// <summary>
		/// 隐藏banner
		/// </summary>
		public static void HideBannerAd()
        {
            AdsManager.instance.HideBanenr();
        }
		/// <summary>
		/// 打开开屏广告
		/// </summary>
        public static void ShowSplashAd()
        {
            AdsManager.instance.LoadSplash();
        }
       
        public static void AnalyticsEvent(string eventToken)
        {
            Analytics.LogAdjustEvent(eventToken);
        }
    }
}

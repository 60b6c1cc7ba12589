// Stand-in for the KK ads SDK: no ad network; an available ad ends as soon as it is shown.
using UnityEngine;
using UnityEngine.Events;

namespace KKSDK;

public class AdsManager
{
    public static readonly AdsManager instance = new();
    public UnityAction onInterstitialClose, onRewardComplete, onBannerImpression;
    public bool bannerShown;
    bool initialized;

    public void Init() => initialized = true;
    public bool IsAvailableInterstitial() => initialized;
    public bool IsAvailableRewardVideo() => initialized;
    public void ShowInterstitial() => Show("interstitial", onInterstitialClose);
    public void ShowRewardVideo(string placement) => Show("reward video " + placement, onRewardComplete);
    public void HideBanenr() => bannerShown = false;
    public void LoadSplash() => Debug.Log("[ads] splash");

    public void ShowBanner(bool top)
    {
        bannerShown = true;
        if (initialized) onBannerImpression?.Invoke();
    }

    void Show(string ad, UnityAction ended)
    {
        Debug.Log("[ads] " + ad);
        if (initialized) ended?.Invoke();
    }
}

public static class Analytics
{
    public static void LogAdjustEvent(string eventToken) => Debug.Log("[adjust] " + eventToken);
}

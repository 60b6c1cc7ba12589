// Stand-in for the KK ads SDK: no ad network; an ad ends as soon as it is shown.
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

    public void ShowInterstitial()
    {
        Debug.Log("[ads] interstitial");
        if (initialized) onInterstitialClose?.Invoke();
    }

    public void ShowRewardVideo(string placement)
    {
        Debug.Log("[ads] reward video " + placement);
        if (initialized) onRewardComplete?.Invoke();
    }

    public void ShowBanner(bool top)
    {
        bannerShown = true;
        if (initialized) onBannerImpression?.Invoke();
    }

    public void HideBanenr() => bannerShown = false;
    public void LoadSplash() => Debug.Log("[ads] splash");
}

public static class Analytics
{
    public static void LogAdjustEvent(string eventToken) => Debug.Log("[adjust] " + eventToken);
}

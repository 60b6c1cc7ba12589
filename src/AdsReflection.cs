/*
 * Forwards ad calls by name to the static methods of the type AdsMethod.AdsRoot, looked up at run
 * time. When that type is absent, every call does nothing and IsAvailableInterstitial gives false.
 * The first forwarded call runs InitAdsSDK before its own method, and callbacks are passed through
 * as they are.
 */
using System;
using UnityEngine.Events;

/// <summary>
/// Reaches AdsMethod.AdsRoot by reflection, so the game also runs without the ads code.
/// </summary>
public static class AdsReflection
{
    private static readonly Type adsRoot = Type.GetType("AdsMethod.AdsRoot");
    private static bool initialized;

    private static object Call(string method, params object[] args)
    {
        if (adsRoot == null)
        {
            return null;
        }
        if (!initialized)
        {
            initialized = true;
            adsRoot.GetMethod("InitAdsSDK").Invoke(null, null);
        }
        return adsRoot.GetMethod(method).Invoke(null, args);
    }

    public static void OnBannerImpression(UnityAction callback)
    {
        Call("OnBannerImpression", callback);
    }

    public static void ShowBanner()
    {
        Call("ShowBannerAd");
    }

    public static void HideBanner()
    {
        Call("HideBannerAd");
    }

    public static void AddInterstitialCloseAction(UnityAction callback)
    {
        Call("InterstitialCloseAddAction", callback);
    }

    public static void RemoveInterstitialCloseAction(UnityAction callback)
    {
        Call("InterstitialCloseRemoveAction", callback);
    }

    public static bool IsAvailableInterstitial()
    {
        // Anything but a boxed true, null included, counts as false.
        return Call("IsAvailableInterstitial") is true;
    }

    public static void ShowInter()
    {
        Call("ShowInterstitialAds");
    }
}

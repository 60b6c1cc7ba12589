// Stand-in for the TGA analytics SDK: each event is logged, nothing is sent.
using UnityEngine;

public static class TGAEvent
{
    public static void TrackProductNameEvent(string product) => Debug.Log("[tga] product " + product);
    public static void TrackUserUpdateProperty(string key, string value) => Debug.Log($"[tga] {key} = {value}");
    public static void TrackCommonEvent(string eventName) => Debug.Log("[tga] " + eventName);
    public static void TrackFinishEvent(string eventName, float playTime) => Debug.Log($"[tga] {eventName} after {playTime:F1} s");
}

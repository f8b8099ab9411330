// Stand-in for the AppLovin ad SDK, which can't be had here: it has no ad to load. Its events go
// to the listener object by name, as the SDK's native side sends them; only a test sends one.
using UnityEngine;

public static class AppLovin
{
    private static string _listener;

    public static void SetUnityAdListener(string gameObjectName) => _listener = gameObjectName;

    public static void LoadRewardedInterstitial() => Debug.Log("AppLovin: no rewarded ad to load");

    /// <summary>For tests only: an event as the SDK would send it to the listener object.</summary>
    public static void SendTestEvent(string ev)
    {
        GameObject target = GameObject.Find(_listener ?? "");
        if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
    }
}

// Stand-in for the AppsFlyer SDK (AppsFlyer, AppsFlyerTrackerCallbacks): nothing is sent; it logs
// what it is given and makes the device's id at init.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    static string id;

    public static void setAppsFlyerKey(string key) => Debug.Log("AppsFlyer.setAppsFlyerKey " + key);

    public static void setAppID(string appId) => Debug.Log("AppsFlyer.setAppID " + appId);

    public static void init(string key, string callbackObject)
    {
        id = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "-" + Random.Shared.NextInt64(1000000000000000000);
        Debug.Log("AppsFlyer.init " + key + ", results to " + callbackObject);
    }

    public static void loadConversionData(string callbackObject) => Debug.Log("AppsFlyer.loadConversionData to " + callbackObject);

    /// <summary>
    /// Only logs the event and its values, unlike the real AppsFlyer SDK, which reports the event
    /// to its servers.
    /// </summary>
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) =>
        Debug.Log("AppsFlyer.trackRichEvent " + eventName + " " + string.Join(", ", eventValues));

    public static string getAppsFlyerId() => id;

    public static void setCollectIMEI(bool collect) => Debug.Log("AppsFlyer.setCollectIMEI " + collect);

    public static void setCollectAndroidID(bool collect) => Debug.Log("AppsFlyer.setCollectAndroidID " + collect);
}

public class AppsFlyerTrackerCallbacks : MonoBehaviour { }

// Stand-in for the AdMob ads plug-in (AdMobAndroid). No ad service is rebuilt: it keeps whether a
// banner shows and logs what it is asked.
using UnityEngine;

public enum AdMobAndroidAd { phone320x50 }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
    public static bool bannerShowing;

    public static void init(string publisherId) { Debug.Log("AdMobAndroid.init"); }

    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        bannerShowing = true;
        Debug.Log("AdMobAndroid.createBanner " + type + " " + placement);
    }

    public static void destroyBanner()
    {
        bannerShowing = false;
        Debug.Log("AdMobAndroid.destroyBanner");
    }
}

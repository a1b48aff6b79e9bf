// Stand-in for the Flurry analytics plug-in (FlurryAndroid). No analytics service is rebuilt: it
// logs the session it was asked to start.
using UnityEngine;

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool optionA, bool optionB)
    {
        Debug.Log("FlurryAndroid.onStartSession");
    }
}

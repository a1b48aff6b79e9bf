// Stand-in for the Google Play games services plug-in (PlayGameServices, GPGManager, GPGPlayerInfo,
// GPGToastPlacement). No sign-in service is rebuilt: nobody is signed in, calls are logged, and the
// events are plain static delegates that only a host's or test's call raises.
using System;
using UnityEngine;

public enum GPGToastPlacement { TopCenter }

// Nobody is signed in.
public class GPGPlayerInfo
{
    public override string ToString() { return "GPGPlayerInfo: nobody signed in"; }
}

public static class GPGManager
{
    public static Action<string> authenticationSucceededEvent;
    public static Action<string> authenticationFailedEvent;
    public static Action userSignedOutEvent;
}

public static class PlayGameServices
{
    public static void enableDebugLog(bool shouldEnable) { Debug.Log("PlayGameServices.enableDebugLog " + shouldEnable); }

    public static void init(string clientId, bool optionA, bool optionB, bool optionC)
    {
        Debug.Log("PlayGameServices.init");
    }

    public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo(); }

    public static void setToastSettings(GPGToastPlacement placement) { Debug.Log("PlayGameServices.setToastSettings " + placement); }
}

// Stand-in for the Google Cloud Messaging push plug-in (GoogleCloudMessaging,
// GoogleCloudMessagingManager). No push server answers: calls are logged, and
// registrationSucceededEvent is a plain static delegate that only a host's or test's call raises.
using System;
using UnityEngine;

public static class GoogleCloudMessagingManager
{
    public static Action<string> registrationSucceededEvent;
}

public static class GoogleCloudMessaging
{
    public static void checkForNotifications() { Debug.Log("GoogleCloudMessaging.checkForNotifications"); }

    public static void register(string gcmSenderId) { Debug.Log("GoogleCloudMessaging.register " + gcmSenderId); }
}

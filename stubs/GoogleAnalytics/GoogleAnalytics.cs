// Stand-in for the Google Analytics component placed in a scene (GoogleAnalytics). No analytics
// service is rebuilt: its Awake sets the static instance, and LogScreen logs the screen.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() { instance = this; }

    public void LogScreen(string title) { Debug.Log("GoogleAnalytics.LogScreen " + title); }
}

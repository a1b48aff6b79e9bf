// Stand-in for the Etcetera plug-in's review prompt (EtceteraAndroid). No prompt is shown: it logs
// what it was asked.
using UnityEngine;

public static class EtceteraAndroid
{
    public static void askForReview(int threshold1, int threshold2, int threshold3, string title, string message, bool flag)
    {
        Debug.Log("EtceteraAndroid.askForReview " + title + " / " + message);
    }
}

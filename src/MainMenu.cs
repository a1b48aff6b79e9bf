/*
 * Sets up the main menu. Awake sets a manual UI height on iPad models. Start logs analytics, hides
 * the more-games button until a remote text file says "true", asks for a review, initialises Play
 * Games services and push messaging, and shows the version label. OnEnable and OnDisable attach
 * and detach the auth and push-registration handlers, which swap the sign-in and sign-out buttons
 * and record the result in PlayerPrefs. Update handles the Escape key using the overlay name set
 * through OverlayIsOpen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class MainMenu : MonoBehaviour
{
    public string AppVersion = "1.0";
    public bool tokenSent;
    /// <summary>
    /// The auth handlers use these buttons directly, so they rely on Start having found both
    /// objects by name first.
    /// </summary>
    private GameObject GoogleSignInButton;
    private GameObject GoogleSignOutButton;
    /// <summary>
    /// Set by OverlayIsOpen; "false" means no overlay is open, while "credits", "settings" and
    /// "store" send Escape to that overlay's back button.
    /// </summary>
    private string isOverlayDisplayed = "false";

    public virtual void Awake()
    {
        string deviceName = SystemInfo.deviceModel;
        UIRoot gui = (UIRoot) GameObject.Find("UI Root (2D)").GetComponent(typeof(UIRoot));

        if (deviceName.Contains("iPad")) {
            // Only models whose name contains "iPad" get a manual height of 700; other devices
            // keep the UIRoot's own value.
            gui.manualHeight = 700;
        }
    }

    public virtual void Start()
    {
        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogScreen("Loaded Game (Main Menu)");
        }

        StartCoroutine(MoreGamesButton());

        EtceteraAndroid.askForReview(5, 24, 48, "Having fun?", "Please consider reviewing our app!", false);

        PlayGameServices.enableDebugLog(true);
        PlayGameServices.init("YOUR_PROJECT_NUMBER.apps.googleusercontent.com", true, true, true);
        GoogleSignInButton = GameObject.Find("Google Signin");
        GoogleSignOutButton = GameObject.Find("Google Signout");

        GPGPlayerInfo result = PlayGameServices.getLocalPlayerInfo();
        UnityEngine.Debug.Log(result);

        PlayGameServices.setToastSettings(GPGToastPlacement.TopCenter);

        GoogleCloudMessaging.checkForNotifications();

        UnityEngine.Debug.Log("Checked for notifications");

        GoogleCloudMessaging.register("YOUR_PROJECT_NUMBER");
        UnityEngine.Debug.Log("Attempted registration with GCM");

        UILabel versionLabel = (UILabel) GameObject.Find("VersionLabel").GetComponent(typeof(UILabel));
        versionLabel.text = "Version " + AppVersion;
    }

    /// <summary>
    /// Subscriptions are paired with OnDisable so a disabled or unloaded menu does not receive auth
    /// or push-registration callbacks.
    /// </summary>
    public virtual void OnEnable()
    {
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        GPGManager.userSignedOutEvent += userSignedOutEvent;
        GoogleCloudMessagingManager.registrationSucceededEvent += gcmRegistrationSucceeded;
    }

    public virtual void OnDisable()
    {
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        GPGManager.userSignedOutEvent -= userSignedOutEvent;
        GoogleCloudMessagingManager.registrationSucceededEvent -= gcmRegistrationSucceeded;
    }

    public virtual void authenticationSucceededEvent(object param)
    {
        UnityEngine.Debug.Log("authenticationSucceededEvent: " + param);
        // Stored as the string "true" or "false" rather than an int, so anything reading this key
        // must compare strings.
        PlayerPrefs.SetString("GoogleGamesAuthenticated", "true");

        GoogleSignInButton.SetActive(false);
        GoogleSignOutButton.SetActive(true);
        // The collider is enabled as well, so the shown sign-out button can take clicks even if
        // its collider had been turned off.
        GoogleSignOutButton.collider.enabled = true;
    }

    public virtual void authenticationFailedEvent(object error)
    {
        UnityEngine.Debug.Log("authenticationFailedEvent: " + error);
        PlayerPrefs.SetString("GoogleGamesAuthenticated", "false");

        GoogleSignOutButton.SetActive(false);
        GoogleSignInButton.SetActive(true);
    }

    public virtual void userSignedOutEvent()
    {
        UnityEngine.Debug.Log("userSignedOutEvent");
        PlayerPrefs.SetString("GoogleGamesAuthenticated", "false");

        GoogleSignOutButton.SetActive(false);
        GoogleSignInButton.SetActive(true);
    }

    public virtual void OverlayIsOpen(string open)
    {
        isOverlayDisplayed = open;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // With no overlay open, Escape freezes time and quits. Otherwise it sends OnClick to
            // the open overlay's back button, which closes that overlay instead.
            if (isOverlayDisplayed == "false") {
                Time.timeScale = 0;
                Debug.Log("quit the game");
                Application.Quit();
            } else {
                if (isOverlayDisplayed == "credits") {
                    GameObject.Find("CreditsGUI/BackButton").SendMessage("OnClick");
                }

                if (isOverlayDisplayed == "settings") {
                    GameObject.Find("SettingsGUI/BackButton").SendMessage("OnClick");
                }

                if (isOverlayDisplayed == "store") {
                    GameObject.Find("Powerups/BackButton").SendMessage("OnClick");
                }
            }
        }
    }

    public virtual IEnumerator MoreGamesButton()
    {
        GameObject button = GameObject.Find("MoreGames Button");
        button.SetActive(false);
        WWW ShowMoreGamesButton = new WWW("http://cdn.studio.example/50waystosurvive/ShowMoreGamesButton.txt");
        // Yielding the WWW resumes the coroutine once the download completes; any text other than
        // exactly "true" leaves the button hidden.
        yield return ShowMoreGamesButton;

        if (ShowMoreGamesButton.text == "true") {
            button.SetActive(true);
        }
    }

    public virtual void gcmRegistrationSucceeded(object regId)
    {
        UnityEngine.Debug.Log(regId);
        UnityEngine.Debug.Log("Google Cloud Messaging");
        // Sends the registration id and device details as query parameters of a GET that is never
        // awaited or checked. Each string.Empty + value turns the value into a string before
        // EscapeURL encodes it.
        new WWW("http://www.studio.example/gcm/register.php?" + "appname=50%20Ways&" + "appversion=" + WWW.EscapeURL(string.Empty + AppVersion) + "&" + "name=AndroidUser&" + "regId=" + regId + "&" + "email=email&" + "devicename=" + WWW.EscapeURL(string.Empty + SystemInfo.deviceName) + "&" + "devicemodel=" + WWW.EscapeURL(string.Empty + iPhoneSettings.generation) + "&" + "deviceversion=" + WWW.EscapeURL(string.Empty + iPhoneSettings.systemVersion) + "&" + "allowcache=false");
    }

    public virtual void remoteRegistrationSucceeded(object deviceToken)
    {
    }

    public void Main()
    {
    }
}

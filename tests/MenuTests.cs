/*
 * Exercises the menu-side scripts by building each scene's named objects with the Scene helpers:
 * preload, main menu, play and link buttons, the crown wipe, loading and background scaling, level
 * lock, chapter select and the opening cutscene. Each test steps whole 1/32 s frames. It then
 * checks what the host recorded, such as the level asked for, log lines and quit requests, along
 * with component state. Builders such as Menu, Wipe and Levels are called before the first Run, so
 * every object exists when the first frame is stepped.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void PreloadStartsTheSessionSetsQualityAndGoesToTheMenu()
    {
        GameObject preload = Make("Preload", typeof(PreloadScene));
        // One frame has to pass before the session-start line is logged. The two messages after it
        // are handled synchronously by SendMessage, so their effects are checked straight away.
        Run(1 / 32f);
        Assert.True(Logged("FlurryAndroid.onStartSession"));
        preload.SendMessage("SetQualityLevel", 2);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        preload.SendMessage("GoToMenu");
        Assert.Equal("Main_Menu", Host.levelAsked);
    }

    /// <summary>
    /// Builds the objects the main menu tests look up by name. Only Google Signout gets a Collider,
    /// whose enabled flag the sign-in test reads, and MoreGames Button is expected to be gone after
    /// the first frame.
    /// </summary>
    static MainMenu Menu()
    {
        Make("UI Root (2D)", typeof(UIRoot));
        Make("GoogleAnalytics", typeof(GoogleAnalytics));
        Make("Google Signin");
        Make("Google Signout", typeof(Collider));
        Make("VersionLabel", typeof(UILabel));
        Make("MoreGames Button");
        return Make("Menu", typeof(MainMenu)).GetComponent<MainMenu>();
    }

    [Fact]
    public void MainMenuStartFillsInTheMenuAndReportsThePushId()
    {
        // This device model gives a UI root height of 700. The default model set by the Scene
        // constructor gives 720, as the next test shows.
        SystemInfo.deviceModel = "iPad3,1";
        Menu();
        Run(1 / 32f);
        Assert.Equal(700, Get<UIRoot>("UI Root (2D)").manualHeight);
        Assert.Equal("Version 1.0", Label("VersionLabel"));
        Assert.Null(GameObject.Find("MoreGames Button"));
        Assert.True(Logged("LogScreen Loaded Game (Main Menu)"));
        Assert.True(Logged("askForReview"));
        Assert.True(Logged("GoogleCloudMessaging.register"));
        // Raising the registration event by hand must log the id it carries.
        GoogleCloudMessagingManager.registrationSucceededEvent("REG-42");
        Assert.True(Logged("REG-42"));
    }

    [Fact]
    public void MainMenuSignInEventsSwitchTheButtons()
    {
        Menu();
        Run(1 / 32f);
        Assert.Equal(720, Get<UIRoot>("UI Root (2D)").manualHeight);
        // Authentication success destroys the sign-in object, enables the sign-out collider and
        // stores "true". Signing out reverses both and writes "false" to the same preference.
        GPGManager.authenticationSucceededEvent("player");
        Assert.Null(GameObject.Find("Google Signin"));
        Assert.True(GameObject.Find("Google Signout").collider.enabled);
        Assert.Equal("true", PlayerPrefs.GetString("GoogleGamesAuthenticated"));
        GPGManager.userSignedOutEvent();
        Assert.NotNull(GameObject.Find("Google Signin"));
        Assert.Null(GameObject.Find("Google Signout"));
        Assert.Equal("false", PlayerPrefs.GetString("GoogleGamesAuthenticated"));
    }

    [Fact]
    public void MainMenuEscapeClosesTheOpenOverlayElseQuits()
    {
        MainMenu menu = Menu();
        // The BackButton child carries no components. So when Escape sends OnClick with the
        // credits overlay open, the host logs it as having no receiver and no quit is asked for.
        Child(Make("CreditsGUI"), "BackButton");
        Run(1 / 32f);
        menu.OverlayIsOpen("credits");
        Press(KeyCode.Escape);
        Assert.False(Host.quitAsked);
        Assert.True(Logged("SendMessage OnClick has no receiver"));
        // With the overlay set to "false", Escape asks the host to quit instead.
        menu.OverlayIsOpen("false");
        Press(KeyCode.Escape);
        Assert.True(Host.quitAsked);
    }

    /// <summary>
    /// Builds the crown wipe, a hidden 2000 by 100 inset with a sound, and a disabled loading
    /// screen. The play button, chapter select, outcut and loading tests rely on both.
    /// </summary>
    static void Wipe()
    {
        GameObject outcut = Make("CrownOutcut", typeof(GUITexture), typeof(AudioSource), typeof(GUI_Outcut));
        outcut.guiTexture.pixelInset = new Rect(0, 0, 2000, 100);
        outcut.guiTexture.enabled = false;
        Make("LoadingScreen", typeof(GUITexture), typeof(GUI_Loading)).GetComponent<GUI_Loading>().enabled = false;
    }

    [Fact]
    public void PlayGamePressRunsTheWipeAndLoadsLevelOneTwoSecondsLater()
    {
        Wipe();
        GameObject button = Make("Play", typeof(GUITexture), typeof(GUI_Menu_PlayGame));
        button.guiTexture.pixelInset = new Rect(0, 0, 100, 100);
        Texture pressed = new Texture();
        button.GetComponent<GUI_Menu_PlayGame>().pressedButton = pressed;
        Run(1 / 32f);
        // The point (50, 50) lies inside the 100 by 100 inset at the origin.
        Host.MouseDown(new Vector2(50, 50));
        Run(1 / 32f);
        Assert.Same(pressed, button.guiTexture.texture);
        Assert.True(Get<AudioSource>("CrownOutcut").isPlaying);
        // The press is followed by 1 + round(1.9 × 32) = 62 frames, 1.9375 s, and no level has
        // been asked for yet. Six more frames bring it to 68 frames, 2.125 s, by which time level
        // "1" has been requested.
        Run(1.9f);
        Assert.Null(Host.levelAsked);
        Run(0.2f);
        Assert.Equal("1", Host.levelAsked);
    }

    [Fact]
    public void OpenUrlAnchorsTheButtonAndOpensTheAddressOnATouch()
    {
        GameObject button = Make("Url", typeof(GUITexture), typeof(GUI_Menu_OpenURL));
        button.guiTexture.pixelInset = new Rect(0, 0, 80, 80);
        button.GetComponent<GUI_Menu_OpenURL>().url = "http://example.org/more";
        Run(1 / 32f);
        // The first frame anchors the button. Its x is 1280 less its 80 width less 20, giving
        // 1180, and its y is 100, so the touch at (1200, 120) falls inside it.
        Assert.Equal(new Rect(1180, 100, 80, 80), button.guiTexture.pixelInset);
        Host.SetTouches(new Touch(TouchPhase.Began, new Vector2(1200, 120)));
        Run(1 / 32f);
        Assert.True(Logged("OpenURL http://example.org/more"));
    }

    [Fact]
    public void OutcutCentresShrinksAndThenEnablesTheLoadingScreen()
    {
        Wipe();
        Run(1 / 32f);
        GameObject.Find("CrownOutcut").SendMessage("Activate");
        GUITexture wipe = Get<GUITexture>("CrownOutcut");
        // The x value centres the 2000-wide inset on the 1280 screen: (1280 − 2000) / 2 = −360.
        Assert.Equal(new Rect(-360, -1200, 2000, 100), wipe.pixelInset);
        Assert.True(wipe.enabled);
        // At round(0.4 × 32) = 13 frames, 0.406 s after activation, the loading screen is still
        // off. After 6 more frames, 0.594 s, the wipe has scaled to zero and the loading screen is
        // on.
        Run(0.4f);
        Assert.False(Get<GUI_Loading>("LoadingScreen").enabled);
        Run(0.2f);
        Assert.Equal(Vector3.zero, wipe.transform.localScale);
        Assert.True(Get<GUI_Loading>("LoadingScreen").enabled);
    }

    [Fact]
    public void LoadingScreenFillsTheScreenOnlyOnceEnabled()
    {
        Wipe();
        Run(1 / 32f);
        GUITexture screen = Get<GUITexture>("LoadingScreen");
        // The texture is switched off by hand, so the later assert proves the loading component
        // turns it back on. The zero width shows nothing resized the texture while the component
        // was disabled.
        screen.enabled = false;
        Assert.Equal(0, screen.pixelInset.width);
        Get<GUI_Loading>("LoadingScreen").enabled = true;
        Run(1 / 32f);
        Assert.Equal(new Rect(0, 0, 1280, 800), screen.pixelInset);
        Assert.True(screen.enabled);
    }

    [Fact]
    public void ScaleBackgroundStretchesToTheWidthFromTheTop()
    {
        Screen.height = 720;
        GameObject background = Make("Background", typeof(GUITexture), typeof(GUI_ScaleBackground));
        Run(1 / 32f);
        // The width follows the 1280 screen, and y = 720 − 1040 = −320 puts the inset's top edge
        // on the screen's top.
        Assert.Equal(new Rect(0, -320, 1280, 1040), background.guiTexture.pixelInset);
    }

    /// <summary>
    /// Sets up the level select with a tagged main camera at the origin. Every GUITexture field is
    /// filled by reflection from its name; a misspelled name makes GetField return null and the
    /// SetValue call throw. Three colliders sit at x −2, 0 and 2, ten units in front of the camera.
    /// </summary>
    static MenuLevelLock Levels()
    {
        Make("Main Camera", typeof(Camera)).tag = "MainCamera";
        MenuLevelLock levels = Make("LevelSelect", typeof(MenuLevelLock)).GetComponent<MenuLevelLock>();
        foreach (string f in new[] { "menuBG", "level1Unlocked", "level1Locked", "level2Unlocked", "level2Locked", "level3Unlocked", "level3Locked" })
            typeof(MenuLevelLock).GetField(f).SetValue(levels, Make(f, typeof(GUITexture)).guiTexture);
        levels.level1Collider = Make("Level1Collider", new Vector3(-2, 0, 10), typeof(Collider));
        levels.level2Collider = Make("Level2Collider", new Vector3(0, 0, 10), typeof(Collider));
        levels.level3Collider = Make("Level3Collider", new Vector3(2, 0, 10), typeof(Collider));
        return levels;
    }

    [Fact]
    public void LevelLockShowsTheSavedProgressAndLoadsTheClickedLevel()
    {
        PlayerPrefs.SetInt("SavedLevel1", 1);
        MenuLevelLock levels = Levels();
        Run(1 / 32f);
        // The expected y is 800 − 1280 × 0.651 = −33.28, compared to two decimals.
        Assert.Equal(800 - 1280 * 0.651f, levels.menuBG.pixelInset.y, 2);
        Assert.True(levels.level2Unlocked.enabled && !levels.level2Locked.enabled);
        Assert.True(levels.level3Locked.enabled && !levels.level3Unlocked.enabled);
        // The screen centre projects onto Level2Collider at (0, 0, 10), which the saved level 1
        // has unlocked.
        Click(new Vector2(640, 400));
        Assert.Equal("level2", Host.levelAsked);
    }

    [Fact]
    public void LevelLockKeepsLockedLevelsShutAndOpensLevelThreeAtTwo()
    {
        MenuLevelLock levels = Levels();
        Run(1 / 32f);
        Assert.True(levels.level2Locked.enabled && !levels.level2Unlocked.enabled);
        // With nothing saved, the same click on level 2 asks for no level.
        Click(new Vector2(640, 400));
        Assert.Null(Host.levelAsked);
        // Raising levelReached2 to 2 takes effect within the next click: level 3 shows as unlocked
        // and loads.
        levels.levelReached2 = 2;
        Click(Camera.main.WorldToScreenPoint(levels.level3Collider.transform.position));
        Assert.True(levels.level3Unlocked.enabled);
        Assert.Equal("level3", Host.levelAsked);
    }

    [Fact]
    public void ChapterSelectHidesBlocksMovesTheCameraDropsTheMusicAndLoadsLevelThree()
    {
        Wipe();
        Make("Main Camera", typeof(Camera)).tag = "MainCamera";
        GameObject other = Make("Chapter2", typeof(GUITexture));
        other.tag = "ChapterBlock";
        GameObject button = Make("Chapter1", typeof(GUITexture), typeof(GUI_Chapter_Select));
        button.tag = "ChapterBlock";
        button.guiTexture.pixelInset = new Rect(0, 0, 100, 100);
        Make("MenuMusicLoaded", typeof(AudioSource));
        Run(1 / 32f);
        // Pressing the chapter button hides every ChapterBlock-tagged texture, its own included,
        // within one frame.
        Host.MouseDown(new Vector2(50, 50));
        Run(1 / 32f);
        Assert.False(other.guiTexture.enabled || button.guiTexture.enabled);
        // After 128 more frames the camera has reached this point within 0.001, the wipe sound is
        // playing and the menu music object has been destroyed. Forty-eight frames later, level
        // "3" is asked for.
        Run(4f);
        Assert.True(Vector3.Distance(new Vector3(2.104626f, -1.180995f, 3.979333f), Camera.main.transform.position) < 0.001f);
        Assert.True(Get<AudioSource>("CrownOutcut").isPlaying);
        Assert.Null(GameObject.Find("MenuMusicLoaded"));
        Run(1.5f);
        Assert.Equal("3", Host.levelAsked);
    }

    [Fact]
    public void CutsceneRunsItsChainAndLoadsLevelOneAfterAbout47Seconds()
    {
        // The seven dialog labels start disabled, along with their typewriters. Grimmy and
        // GrimmySpawn are not assigned to fields and are found by name.
        Cutscene01 scene = Make("Cutscene", typeof(Cutscene01)).GetComponent<Cutscene01>();
        scene.ExteriorCam = Make("Exterior", typeof(Camera), typeof(AudioSource)).camera;
        scene.MainCam = Make("MainCam", typeof(Camera)).camera;
        scene.GrimmyCam = Make("GrimmyCam", typeof(Camera)).camera;
        scene.PatCam = Make("PatCam", typeof(Camera)).camera;
        for (int i = 1; i <= 7; i++)
        {
            GameObject dialog = Make("Dialog" + i, typeof(UILabel), typeof(TypewriterEffect));
            dialog.GetComponent<UILabel>().enabled = dialog.GetComponent<TypewriterEffect>().enabled = false;
        }
        Make("Grimmy");
        Make("GrimmySpawn", new Vector3(3, 4, 5));
        scene.FXprefab = Make("FX").transform;
        scene.FXspawnpoint = Make("FXSpawn").transform;
        scene.objWithCrownMask = Make("CrownMask", typeof(Animation));
        scene.loadingScreen = Make("Loading");
        scene.loadingScreen.SetActive(false);
        // At 12 s (384 frames) the first dialog has been destroyed and the second enabled.
        Run(12f);
        Assert.Null(GameObject.Find("Dialog1"));
        Assert.True(Get<UILabel>("Dialog2").enabled && Get<TypewriterEffect>("Dialog2").enabled);
        // At 46.5 s nothing has been loaded yet. By then Grimmy stands at the spawn point, the
        // effect has been cloned, the loading screen is active and the crown mask animation plays.
        // Half a second later, at 47 s, Level1 is asked for.
        Run(34.5f);
        Assert.Null(Host.levelAsked);
        Assert.Equal(new Vector3(3, 4, 5), GameObject.Find("Grimmy").transform.position);
        Assert.NotNull(GameObject.Find("FX(Clone)"));
        Assert.True(scene.loadingScreen.active);
        Assert.Equal("Crown_Masking", scene.objWithCrownMask.animation.playing);
        Run(0.5f);
        Assert.Equal("Level1", Host.levelAsked);
        // Calling Event9 directly asks for level "0".
        scene.Event9();
        Assert.Equal("0", Host.levelAsked);
    }
}

/*
 * Checks the player controller, the on-screen run button, the pause screen and the notification
 * banner in small scenes, stepping time with Run and reading results off positions, flags, labels
 * and the host's log. Timings are bracketed as in the enemy tests, and the pause tests share one
 * helper that builds the named objects the pause screen changes.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
    [Fact]
    public void RunButtonHeldByATouchSetsTheRunFlagUntilTheTouchEnds()
    {
        ThirdPersonController player = Level(Vector3.zero);
        GameObject button = Make("Run", new Vector3(0, 1, 0), typeof(GUITexture), typeof(GUIPlayerController));
        button.guiTexture.pixelInset = new Rect(20, 0, 100, 100);
        button.GetComponent<GUIPlayerController>().Direction = "backward";
        Run(1 / 32f);
        Assert.Equal(-780, button.guiTexture.pixelInset.y);
        // A touch at (60, 60) that begins sets only the backward flag, matching Direction, and its
        // Ended phase clears it.
        Host.SetTouches(new Touch(TouchPhase.Began, new Vector2(60, 60)));
        Run(1 / 32f);
        Assert.True(player.runningBwdButtonPressed);
        Assert.False(player.runningFwdButtonPressed);
        Host.SetTouches(new Touch(TouchPhase.Ended, new Vector2(60, 60)));
        Run(1 / 32f);
        Assert.False(player.runningBwdButtonPressed);
    }

    [Fact]
    public void PlayerRunsJumpsAndDiesOnceReloadingTheLevel()
    {
        ThirdPersonController player = Level(Vector3.zero);
        player.gameObject.AddComponent(typeof(Animation));
        player.animation.clip = new AnimationClip { name = "run" };
        player.walkMaxAnimationSpeed = 0.75f;
        player.runningFwdButtonPressed = true;
        Run(1f);
        // Holding the forward flag for 1 s should carry the player about 6 units along x, checked
        // to one decimal, with the run clip playing at walkMaxAnimationSpeed, 0.75.
        Assert.Equal(6f, player.transform.position.x, 1);
        Assert.Equal("run", player.animation.playing);
        Assert.Equal(0.75f, player.animation["run"].speed);
        player.runningFwdButtonPressed = false;
        // SpringJump(8) lifts the player above y = 1 within 0.4 s and lands it back at 0 by 0.9 s.
        player.SpringJump(8);
        Run(0.4f);
        Assert.True(player.transform.position.y > 1);
        Run(0.5f);
        Assert.Equal(0f, player.transform.position.y);
        player.deathReason = "Splat!";
        // Both death calls are made, yet Assert.Single on the log shows Level1 is asked for only
        // once.
        player.PlayerDie1();
        player.PlayerDie2();
        Run(0.3f);
        Assert.Equal("Splat!", Label("GUINotification"));
        Run(2f);
        Assert.Equal("Level1", Host.levelAsked);
        Assert.Single(Host.log, line => line == "LoadLevel Level1");
    }

    [Fact]
    public void InjuryCostsLivesAndTheShortInvincibilityBlocksTheNextHit()
    {
        ThirdPersonController player = Level(Vector3.zero);
        Run(1 / 32f);
        // From 3 lives one hit leaves 2 and starts invincibility, during which a second hit is
        // ignored; after 4.8 s it has ended and Character1's material is back to "normal".
        player.Injury(1);
        Assert.Equal(2, player.NumberOfLives);
        Assert.True(player.isInvincible);
        player.Injury(1);
        Assert.Equal(2, player.NumberOfLives);
        Run(4.8f);
        Assert.False(player.isInvincible);
        Assert.Equal("normal", player.transform.Find("Character1").renderer.material.name);
        // Injury(5) from 2 lives gives -3, so lives are not held at zero, and a fatal hit leaves
        // no invincibility.
        player.Injury(5);
        Assert.Equal(-3, player.NumberOfLives);
        Assert.False(player.isInvincible);
    }

    static GUIPlayPause Pausable(string level)
    {
        // loadedLevelName decides the chapter label; PauseGUI starts at y = -4000, and pausing
        // brings it to 0.
        Application.loadedLevelName = level;
        Make("PauseIcon", typeof(UISlicedSprite));
        Make("GUINotification", typeof(UILabel), typeof(GUINotification));
        Make("PauseGUI", new Vector3(0, -4000, 0));
        Make("Powerups", typeof(Collider));
        Make("Pause_LevelName", typeof(UILabel));
        return Make("PauseButton", typeof(GUIPlayPause)).GetComponent<GUIPlayPause>();
    }

    [Fact]
    public void EscapePausesWithTheChapterLabelAndBannerThenResumes()
    {
        Pausable("Level15");
        Run(1 / 32f);
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(Vector3.zero, GameObject.Find("PauseGUI").transform.localPosition);
        Assert.Equal("A Walk in the Shark\n Level 3", Label("Pause_LevelName"));
        Assert.Equal("Play_button", Get<UISlicedSprite>("PauseIcon").spriteName);
        Assert.True(AdMobAndroid.bannerShowing);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(-4000, GameObject.Find("PauseGUI").transform.localPosition.y);
        Assert.False(AdMobAndroid.bannerShowing);
    }

    [Theory]
    [InlineData("Level5", "Read Between the Lions\nLevel 5")]
    [InlineData("Level30", "Car and Feathered\n Level 6")]
    [InlineData("Level40", "Any Fin is Possible\n Level 4")]
    public void PauseNamesTheChapterOfTheLevel(string level, string label)
    {
        Pausable(level).Pause();
        Assert.Equal(label, Label("Pause_LevelName"));
    }

    [Fact]
    public void PauseShowsNoBannerOnceAdsAreRemovedAndIgnoresEscapeUnderAnOverlay()
    {
        // The saved HasRemovedAds flag keeps the banner hidden when paused, and an open overlay
        // makes Escape do nothing until it is closed.
        PlayerPrefs.SetString("HasRemovedAds", "true");
        GUIPlayPause pause = Pausable("Level1");
        Run(1 / 32f);
        pause.OverlayIsOpen(true);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        pause.OverlayIsOpen(false);
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.False(AdMobAndroid.bannerShowing);
        // Pause on an already paused game leaves it paused rather than toggling.
        pause.Pause();
        Assert.True(pause.isGamePaused);
    }

    [Fact]
    public void NotificationSlidesInAndOutDroppingCallsWhileItShows()
    {
        GameObject note = Make("GUINotification", typeof(UILabel), typeof(GUINotification));
        Run(1 / 32f);
        note.SendMessage("ShowNotification", "Boss Fight!");
        // This second message arrives while the first is showing and is dropped.
        note.SendMessage("ShowNotification2", "Dropped");
        Run(0.3f);
        Assert.Equal("Boss Fight!", Label("GUINotification"));
        // 0.3 s in, the banner sits near y = 147, and by 1.8 s it has slid out to y = 600.
        Assert.Equal(147f, note.transform.localPosition.y, 1);
        Run(1.5f);
        Assert.Equal(600f, note.transform.localPosition.y, 1);
        // ShowNotification2 slides in to y = -250 at scale 60 in white; a ShowNotification during
        // it is dropped, while ClearAllNotifications snaps the banner to y = -600 at once and lets
        // the next message show straight away.
        note.SendMessage("ShowNotification2", "Level 2");
        Run(0.3f);
        Assert.Equal(-250f, note.transform.localPosition.y, 1);
        Assert.Equal(60, note.transform.localScale.x);
        Assert.Equal(Color.white, Get<UILabel>("GUINotification").color);
        note.SendMessage("ShowNotification", "Dropped");
        Assert.Equal("Level 2", Label("GUINotification"));
        note.SendMessage("ClearAllNotifications");
        Assert.Equal(-600, note.transform.localPosition.y);
        note.SendMessage("ShowNotification", "Again");
        Assert.Equal("Again", Label("GUINotification"));
    }
}

/*
 * Tests level zones and effects: springs, speed and music zones, message and notification
 * triggers, platform pausing, the following camera, UV scrolling, the screen log and the crown
 * flash recycler. The player starts away from every trigger. Each Enter moves it onto one, so only
 * that zone fires.
 */
using UnityEngine;
using Xunit;

public class ZoneTests : Scene
{
    [Fact]
    public void SpringSpeedAndMusicZonesActOnThePlayer()
    {
        // Starting at x −20 keeps the player off all triggers until Enter.
        ThirdPersonController player = Level(new Vector3(-20, 0, 0));
        // The object named Main Camera has an AudioSource but no Camera here; its pitch is what
        // the music zone changes.
        GameObject camera = Make("Main Camera", new Vector3(0, 0, -10), typeof(AudioSource));
        GameObject spring = Trigger("Spring", Vector3.zero, typeof(AudioSource), typeof(Spring));
        GameObject fast = Trigger("Fast", new Vector3(10, 0, 0), typeof(SpeedControl));
        GameObject boss = Trigger("BossZone", new Vector3(20, 0, 0), typeof(MusicSpeedUp));
        Run(1 / 32f);
        Enter(player, spring);
        Run(0.3f);
        // 0.3 s after touching the spring, the player is above y 1.
        Assert.True(player.transform.position.y > 1);
        Assert.True(spring.audio.isPlaying);
        Enter(player, fast);
        Assert.Equal(10, player.walkSpeed);
        Assert.Equal(0.75f, player.walkMaxAnimationSpeed);
        Enter(player, boss);
        Assert.Equal(1.4f, camera.audio.pitch);
        Assert.Equal("Boss Fight!", Label("GUINotification"));
    }

    [Fact]
    public void TriggerZonesSendTheirMessageOnceNotifyAndFreezePlatforms()
    {
        ThirdPersonController player = Level(new Vector3(-20, 0, 0));
        // Once the gate has fired, entering it again asks for nothing. Resetting levelAsked below
        // makes that visible.
        GenericTriggerOnEnter gate = Trigger("Gate", Vector3.zero, typeof(GenericTriggerOnEnter)).GetComponent<GenericTriggerOnEnter>();
        gate.triggerObject = Make("Preload", typeof(PreloadScene));
        gate.functionToCall = "GoToMenu";
        gate.killOnEnter = true;
        GameObject sign = Trigger("Sign", new Vector3(10, 0, 0), typeof(NotificationOnEnter));
        sign.GetComponent<NotificationOnEnter>().NotificationText = "Jump!";
        GameObject calm = Trigger("Calm", new Vector3(20, 0, 0), typeof(PausePlatform));
        // The platform, tagged MovingPlatform, sits 50 units up so the player never touches it.
        GameObject platform = Make("Platform", new Vector3(0, 50, 0), typeof(Animation), typeof(Collider));
        platform.tag = "MovingPlatform";
        platform.animation.clip = new AnimationClip { name = "move" };
        Run(1 / 32f);
        Enter(player, gate.gameObject);
        Assert.Equal("Main_Menu", Host.levelAsked);
        Host.levelAsked = null;
        Enter(player, sign);
        Enter(player, gate.gameObject);
        Assert.Null(Host.levelAsked);
        Assert.Equal("Jump!", Label("GUINotification"));
        Enter(player, calm);
        Assert.Equal(0, platform.animation["move"].speed);
        Assert.False(platform.collider.enabled);
        // One frame after leaving the calm zone, the clip speed is back to 1 and the collider is
        // on again.
        player.transform.position = new Vector3(-20, 0, 0);
        Run(1 / 32f);
        Assert.Equal(1, platform.animation["move"].speed);
        Assert.True(platform.collider.enabled);
    }

    [Fact]
    public void CameraFollowsThePlayerOneRightAndTwoUp()
    {
        Level(new Vector3(10, 5, 0));
        GameObject camera = Make("Main Camera", new Vector3(0, 0, -10), typeof(Camera), typeof(SmoothFollow2D));
        Run(3f);
        Assert.Equal(TransparencySortMode.Orthographic, camera.camera.transparencySortMode);
        // After 96 frames the camera sits one unit right and two up from the player at (10, 5), to
        // one decimal, with z untouched.
        Assert.Equal(11f, camera.transform.position.x, 1);
        Assert.Equal(7f, camera.transform.position.y, 1);
        Assert.Equal(-10f, camera.transform.position.z);
    }

    [Fact]
    public void ScrollRecycledFlashAndAnalyticsScreen()
    {
        GameObject water = Make("Water", typeof(Renderer), typeof(ScrollUV));
        water.renderer.material = new Material();
        Make("GoogleAnalytics", typeof(GoogleAnalytics));
        Make("Tracker", typeof(TestGA));
        GameObject flash = Make("Flash", new Vector3(0, -100, 0), typeof(ParticleSystem));
        flash.tag = "Flash";
        ParticleRecycler recycler = Make("Recycler", typeof(ParticleRecycler)).GetComponent<ParticleRecycler>();
        recycler.EffectFlash = flash;
        Run(4f);
        // 128 frames move the texture offset to 2.
        Assert.Equal(2f, water.renderer.material.mainTextureOffset.x, 3);
        Assert.True(Logged("LogScreen Level 32"));
        recycler.ShowCrownFlash(new Vector3(1, 0, 0));
        recycler.ShowCrownFlash(new Vector3(2, 0, 0));
        // Two calls leave just two Flash-tagged objects, the template and one clone. The clone
        // ends at the second position and is playing.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Flash").Length);
        ParticleSystem copy = GameObject.Find("Flash(Clone)").particleSystem;
        Assert.Equal(new Vector3(2, 0, 0), copy.transform.position);
        Assert.True(copy.isPlaying);
    }
}

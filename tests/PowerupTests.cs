/*
 * Checks the powerup manager and the pickup scripts on a level built by Scene.Level. Each test
 * either calls EnablePowerup by name or touches a pickup with Enter. Results are read from the
 * player, the GUI controller, the notification and score labels, the HUD buttons and cloned effect
 * objects. Timed effects are checked by stepping frames until they run out.
 */
using UnityEngine;
using Xunit;

public class PowerupTests : Scene
{
    /// <summary>
    /// Adds the HUD objects the manager uses to a level that Level has already built, since it
    /// reads the PowerupManager made there. These are four buttons with a Background sprite child,
    /// kept 100 units up away from the player, plus the key and heart widgets and the warp point.
    /// It also nests the bone chain under the player down to Bip01 R Hand.
    /// </summary>
    static PowerupManager Powers(ThirdPersonController player)
    {
        foreach (string button in new[] { "Powerup-Magnet", "Powerup-Invincible", "LevelWarp", "CrownDoubler" })
            Child(Make(button, new Vector3(0, 100, 0), typeof(Collider)), "Background", typeof(UISprite));
        Make("KeysMeter", typeof(UILabel));
        Make("HeartIcon", typeof(Animation));
        Make("LevelWarpPoint", new Vector3(50, 3, 0));
        GameObject hand = player.gameObject;
        foreach (string bone in "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand".Split('/'))
            hand = Child(hand, bone);
        PowerupManager manager = Get<PowerupManager>("PowerupManager");
        // The magnet template sits 100 units below so it touches nothing. The invincible material
        // is named so the swap can be checked by name.
        manager.MagnetPrefab = Make("Magnet", new Vector3(0, -100, 0), typeof(Renderer)).transform;
        manager.materialPatInvincible = new Material { name = "patGlow" };
        return manager;
    }

    [Fact]
    public void EnablePowerupGivesKeysLifeWarpAndDoublerAndIgnoresUnknownNames()
    {
        ThirdPersonController player = Level(Vector3.zero);
        PowerupManager manager = Powers(player);
        Run(1 / 32f);
        manager.EnablePowerup("SpareKey");
        manager.EnablePowerup("SpareKey");
        // Two spare keys read "2", and one extra life takes the player to 4 lives.
        Assert.Equal("2", Label("KeysMeter"));
        manager.EnablePowerup("ExtraLife");
        Assert.Equal(4, player.NumberOfLives);
        manager.EnablePowerup("LevelWarp");
        Assert.Equal(new Vector3(50, 3, 0), player.transform.position);
        Assert.False(GameObject.Find("LevelWarp").collider.enabled);
        // A used warp disables its button's collider and fades its background sprite to 0.3 alpha.
        // The doubler button is disabled the same way.
        Assert.Equal(0.3f, Get<UISprite>("LevelWarp/Background").color.a);
        manager.EnablePowerup("CrownDoubler");
        Assert.True(Get<GUIController>("GUIController").crownDoubler);
        Assert.False(GameObject.Find("CrownDoubler").collider.enabled);
        // "Crown Magnet" with a space matches nothing: no flag is set, no magnet appears and lives
        // stay at 4. "CrownMagnet" in the next test does work.
        manager.EnablePowerup("Crown Magnet");
        Run(1 / 32f);
        Assert.False(manager.powerupMagnet || manager.powerupInvincible);
        Assert.Null(GameObject.Find("Magnet(Clone)"));
        Assert.Equal(4, player.NumberOfLives);
    }

    [Fact]
    public void MagnetPullsAndScoresCrownsNearbyButNotUnderCrownEndForItsTime()
    {
        ThirdPersonController player = Level(Vector3.zero);
        PowerupManager manager = Powers(player);
        // Three crowns tagged Coin sit under differently named parents. In 16 frames only the one
        // 3 units away under Crowns is scored. The equally close one under Crown-End survives, as
        // does the one 9 units away under Crowns2; a destroyed object converts to false.
        GameObject near = Child(Make("Crowns", new Vector3(3, 0, 0)), "Crown", typeof(Collider));
        GameObject end = Child(Make("Crown-End", new Vector3(-3, 0, 0)), "Crown", typeof(Collider));
        GameObject far = Child(Make("Crowns2", new Vector3(9, 0, 0)), "Crown", typeof(Collider));
        near.tag = end.tag = far.tag = "Coin";
        Run(1 / 32f);
        manager.EnablePowerup("CrownMagnet");
        Run(0.5f);
        Assert.Equal(1, Get<GUIController>("GUIController").score);
        Assert.Equal("1", Label("CrownScore"));
        Assert.False(near);
        Assert.True(end && far);
        Assert.NotNull(GameObject.Find("Magnet(Clone)"));
        Assert.False(GameObject.Find("Powerup-Magnet").collider.enabled);
        // 704 more frames, 22 s in all, end the magnet: its clone is removed and its button
        // collider is re-enabled.
        Run(21.5f);
        Assert.False(manager.powerupMagnet);
        Assert.Null(GameObject.Find("Magnet(Clone)"));
        Assert.True(GameObject.Find("Powerup-Magnet").collider.enabled);
    }

    [Fact]
    public void InvinciblePotionSwapsTheMaterialForItsTimeAndKeepsTheShortOneOut()
    {
        ThirdPersonController player = Level(Vector3.zero);
        PowerupManager manager = Powers(player);
        // With Pat selected, the Character1 renderer takes the patGlow material.
        PlayerPrefs.SetString("PlayerSelection", "Pat");
        Run(1 / 32f);
        manager.EnablePowerup("InvinciblePotion");
        Run(1 / 32f);
        Renderer body = player.transform.Find("Character1").renderer;
        Assert.Equal("patGlow", body.material.name);
        Assert.True(player.isInvincible);
        // The short invincibility started during the potion must not end it early. Five seconds
        // later the player is still invincible. At 382 frames, 11.94 s, the normal material is
        // back and both flags are off.
        manager.SendMessage("InitTemporaryInvincible");
        Run(5f);
        Assert.True(player.isInvincible);
        Run(6.9f);
        Assert.Equal("normal", body.material.name);
        Assert.False(player.isInvincible || manager.powerupInvincible);
    }

    [Fact]
    public void HeartFishAndCrownBundlePickups()
    {
        ThirdPersonController player = Level(Vector3.zero);
        // The pickups are 5 units apart, so each Enter touches only one.
        GameObject heart = Trigger("Heart", new Vector3(5, 0, 0), typeof(PowerupHeart));
        GameObject fish = Trigger("Fish", new Vector3(10, 0, 0), typeof(PowerupSkeletonFish));
        GameObject crowns = Trigger("Crowns", new Vector3(15, 0, 0), typeof(MultiCrownScript));
        Run(1 / 32f);
        Enter(player, heart);
        Assert.Equal(4, player.NumberOfLives);
        Assert.False(heart);
        Enter(player, fish);
        Assert.Equal(1, player.NumberOfFish);
        // The fish is deactivated rather than destroyed, unlike the heart.
        Assert.False(fish.active);
        Assert.Equal("Shark Bait", Label("GUINotification"));
        Enter(player, crowns);
        Assert.Equal(10, Get<GUIController>("GUIController").score);
        Assert.Equal("10", Label("CrownScore"));
        Assert.True(Get<AudioSource>("GUIController").isPlaying);
    }

    [Fact]
    public void InvincibleAndMagnetPickupsSetTheManagersFlags()
    {
        ThirdPersonController player = Level(Vector3.zero);
        GameObject potion = Trigger("Potion", new Vector3(5, 0, 0), typeof(PowerupInvincible));
        potion.GetComponent<PowerupInvincible>().EffectFlash = Make("Flash", new Vector3(0, -100, 0)).transform;
        GameObject magnet = Trigger("MagnetPickup", new Vector3(10, 0, 0), typeof(PowerupMagnet));
        PowerupManager manager = Get<PowerupManager>("PowerupManager");
        // With the manager disabled its Update does not run, so the flags the pickups set are read
        // as they were left.
        manager.enabled = false;
        Run(1 / 32f);
        Enter(player, potion);
        Assert.True(manager.powerupInvincible);
        // The flash is cloned at the potion's position.
        Assert.Equal(new Vector3(5, 0, 0), GameObject.Find("Flash(Clone)").transform.position);
        Assert.Equal("Invincible!", Label("GUINotification"));
        Assert.False(potion);
        Run(2f);
        Enter(player, magnet);
        Assert.True(manager.powerupMagnet);
        Assert.Equal("Crown Magnet!", Label("GUINotification"));
    }

    [Fact]
    public void MysteryBoxGivesOneOfFourAndGoesAway()
    {
        ThirdPersonController player = Level(Vector3.zero);
        Make("HeartIcon", typeof(Animation));
        GameObject box = Make("Box", new Vector3(5, 0, 0));
        // The trigger is a child, yet entering it destroys the whole Box parent.
        GameObject inside = Child(box, "Trigger", typeof(Collider), typeof(MysteryBox));
        inside.collider.isTrigger = true;
        inside.GetComponent<MysteryBox>().effectPrefab = Make("Sparkle", new Vector3(0, -100, 0));
        Get<PowerupManager>("PowerupManager").enabled = false;
        Run(1 / 32f);
        Enter(player, box);
        Assert.False(box);
        Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
        // The reward is one of four outcomes, so the notification is matched against all of them.
        Assert.Contains(Label("GUINotification"), new[] { "Crown Magnet!", "Invincible!", "Extra Health!", "Pocket Lint!\nSorry!" });
    }
}

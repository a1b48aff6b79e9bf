/*
 * Puts each enemy script next to a player in a small scene and checks its effect on the player and
 * the scene, bracketing each deadline with one Run just short of it, where nothing has happened
 * yet, and one just past it. Spawned effects are found with GameObject.Find on names ending in
 * "(Clone)", which only copies made by Instantiate carry, so the templates never count.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
    static GameObject Mine(float x)
    {
        GameObject mine = Trigger("Mine", new Vector3(x, 0, 0), typeof(AudioSource), typeof(MineEnemy));
        Child(mine, "Box01");
        mine.GetComponent<MineEnemy>().explosionFX = Make("Blast", new Vector3(0, -100, 0)).transform;
        return mine;
    }

    [Fact]
    public void MineKillsThePlayerAndBlastsBodiesAway()
    {
        ThirdPersonController player = Level(Vector3.zero);
        GameObject mine = Mine(5);
        GameObject crate = Make("Crate", new Vector3(8, 0, 0), typeof(Collider), typeof(Rigidbody));
        Run(1 / 32f);
        Enter(player, mine);
        Assert.True(player.NumberOfLives <= 0);
        Assert.Contains(player.deathReason, new[] { "Blown to pieces!", "Bombs away!", "Kaboom!" });
        // The crate sits at x = 8, right of the mine at x = 5, so positive x and y velocities mean
        // it was pushed away from the blast and upward.
        Assert.True(crate.rigidbody.velocity.x > 0 && crate.rigidbody.velocity.y > 0);
        Assert.Equal(20f, mine.transform.Find("Box01").localPosition.y);
        Assert.True(mine.audio.isPlaying);
        Assert.NotNull(GameObject.Find("Blast(Clone)"));
        Run(2.1f);
        Assert.Equal("Level1", Host.levelAsked);
    }

    [Fact]
    public void ADetonatorSetsTheMineOffOnceAndGoesASecondLater()
    {
        ThirdPersonController player = Level(new Vector3(-20, 0, 0));
        GameObject mine = Mine(5);
        GameObject rock = Make("Rock", new Vector3(5, 0, 0), typeof(Collider));
        rock.tag = "Detonator";
        Run(1 / 32f);
        // The player starts 25 units from the mine, so the explosion here can only come from the
        // Detonator-tagged rock placed at the mine's own x = 5.
        Assert.True(mine.GetComponent<MineEnemy>().hasExploded);
        Assert.NotNull(GameObject.Find("Blast(Clone)"));
        // The rock survives 0.9 s after the blast frame and is gone by 1.1 s, which pins its
        // removal at about one second.
        Run(0.9f);
        Assert.True(rock);
        Run(0.2f);
        Assert.False(rock);
        // After exploding, the mine ignores the player: lives stay at 3, the count the lion and
        // shark tests show by falling to 2 after one hit.
        mine.SendMessage("OnTriggerEnter", player.collider);
        Assert.Equal(3, player.NumberOfLives);
    }

    [Fact]
    public void LionAttacksEveryTwoSecondsWhileThePlayerStaysAndKillsAtNoLivesLeft()
    {
        ThirdPersonController player = Level(new Vector3(-20, 0, 0));
        GameObject zone = Child(Make("Lion"), "AttackZone", typeof(Collider), typeof(AudioSource), typeof(LionAttack));
        zone.collider.isTrigger = true;
        Run(2f);
        Enter(player, zone);
        Run(1 / 32f);
        Assert.Equal(2, player.NumberOfLives);
        Assert.Contains(player.deathReason, new[] { "Eaten by a lion!", "Cat food!", "Chomp chomp!", "Meow!" });
        Assert.True(zone.audio.isPlaying);
        // Clearing the reason and stepping out and back in times the repeat: no new reason within
        // 1.5 s of re-entry, one by 2.1 s, so attacks come about every two seconds.
        player.deathReason = "";
        player.transform.position = new Vector3(-20, 0, 0);
        Run(1 / 32f);
        Enter(player, zone);
        Run(1.5f);
        Assert.Equal("", player.deathReason);
        Run(0.6f);
        Assert.NotEqual("", player.deathReason);
        // With one life left and invincibility cleared, the next two-second attack must take lives
        // to exactly 0 and, 2.1 s later, ask for Level1.
        player.NumberOfLives = 1;
        player.isInvincible = false;
        Run(2f);
        Assert.Equal(0, player.NumberOfLives);
        Run(2.1f);
        Assert.Equal("Level1", Host.levelAsked);
    }

    [Fact]
    public void SharkAttackHitsUntilThePlayerLeaves()
    {
        ThirdPersonController player = Level(new Vector3(-20, 0, 0));
        GameObject zone = Trigger("SharkZone", Vector3.zero, typeof(SharkAttack));
        Run(1f);
        Enter(player, zone);
        Run(1 / 32f);
        Assert.Equal(2, player.NumberOfLives);
        Assert.Contains(player.deathReason, new[] { "Met a shark in\nthe water!", "Shark bait!", "Fish food!" });
        player.transform.position = new Vector3(-20, 0, 0);
        Run(0.5f);
        Enter(player, zone);
        Run(1 / 32f);
        player.deathReason = "";
        Run(1.5f);
        Assert.Equal("", player.deathReason);
        Run(0.6f);
        Assert.NotEqual("", player.deathReason);
        // Once the player is back outside, 4.1 s with no new reason covers two attack periods and
        // shows the attacks stop on leaving.
        player.transform.position = new Vector3(-20, 0, 0);
        player.deathReason = "";
        Run(4.1f);
        Assert.Equal("", player.deathReason);
    }

    [Fact]
    public void ShockKillsThePlayerWithItsSoundAndEffect()
    {
        ThirdPersonController player = Level(new Vector3(-20, 0, 0));
        Make("Main Camera", typeof(Camera)).tag = "MainCamera";
        GameObject eel = Trigger("Eel", Vector3.zero, typeof(AudioSource), typeof(ShockEnemy));
        eel.GetComponent<ShockEnemy>().shockFX = Make("Zap", new Vector3(0, -100, 0)).transform;
        Time.timeScale = 0.5f;
        Run(1 / 16f);
        Assert.Equal(1, Time.timeScale);
        Enter(player, eel);
        Assert.True(eel.audio.isPlaying);
        Assert.NotNull(GameObject.Find("Zap(Clone)"));
        Run(2.1f);
        Assert.Equal("Level1", Host.levelAsked);
    }

    static SharkEnemyAI Shark(float x)
    {
        SharkEnemyAI shark = Make("Shark", new Vector3(x, 0, 0), typeof(Collider), typeof(AudioSource), typeof(SharkEnemyAI)).GetComponent<SharkEnemyAI>();
        shark.waterSplashFX = Make("Splash", new Vector3(0, -100, 0)).transform;
        return shark;
    }

    [Fact]
    public void SharkTurnsToThePlayerThenChargesWithASplash()
    {
        ThirdPersonController player = Level(Vector3.zero);
        SharkEnemyAI shark = Shark(20);
        Run(0.5f);
        // With the player 12 units away (x = 8) the shark at x = 20 only turns to yaw 270, facing
        // along -x toward the player, with no move or splash; at 8 units away (x = 12) it charges
        // below x = 19, clones the splash and plays its sound.
        player.transform.position = new Vector3(8, 0, 0);
        Run(1f);
        Assert.Equal(270f, shark.transform.eulerAngles.y, 0);
        Assert.Equal(20f, shark.transform.position.x);
        Assert.Null(GameObject.Find("Splash(Clone)"));
        player.transform.position = new Vector3(12, 0, 0);
        Run(0.5f);
        Assert.True(shark.transform.position.x < 19);
        Assert.NotNull(GameObject.Find("Splash(Clone)"));
        Assert.True(shark.audio.isPlaying);
    }

    [Fact]
    public void SharkStopsAtABlockUntilThePlayerCrossesItsSpawnAndLeavesAfterAThrownFish()
    {
        ThirdPersonController player = Level(new Vector3(12, 0, 0));
        SharkEnemyAI shark = Shark(20);
        // The block at x = 18.5 lies between the player at 12 and the shark at 20, so the shark
        // halts short of it (stopped > 18) and only moves again, toward +x, once the player at x =
        // 25 is past its spawn at x = 20.
        Make("EnemyBlock", new Vector3(18.5f, 0, 0), typeof(Collider)).transform.localScale = new Vector3(1, 5, 5);
        Run(1f);
        float stopped = shark.transform.position.x;
        Run(0.5f);
        Assert.Equal(stopped, shark.transform.position.x);
        Assert.True(stopped > 18);
        player.transform.position = new Vector3(25, 0, 0);
        Run(1f);
        Assert.True(shark.transform.position.x > stopped);
        shark.SendMessage("FishWasThrown", Make("Fish", new Vector3(40, 0, 0)).transform);
        Run(2.9f);
        Assert.True(shark.gameObject.active);
        Run(0.2f);
        Assert.False(shark.gameObject.active);
    }

    [Fact]
    public void SharkBossWakesNearThePlayerFollowsAheadAndItsJumpSplashes()
    {
        ThirdPersonController player = Level(Vector3.zero);
        GameObject boss = Make("Boss", new Vector3(30, 0, 0), typeof(SharkBoss));
        GameObject jump = Child(boss, "SharkJump", typeof(Animation));
        jump.animation.clip = new AnimationClip { name = "jump" };
        SharkEnemyJump jumper = Child(jump, "SharkCharacter", typeof(SharkEnemyJump)).GetComponent<SharkEnemyJump>();
        jumper.enabled = false;
        jumper.delayTilStart = 1;
        GameObject splash = Make("Splash", new Vector3(0, -100, 0));
        splash.tag = "Splash";
        jumper.waterSplashFX = splash.transform;
        // While the player is 30 units away the boss stays frozen: jump speed 0, still at x = 30,
        // and only the Splash template carries the tag.
        Run(1f);
        Assert.Equal(0, jump.animation["jump"].speed);
        Assert.Equal(30f, boss.transform.position.x);
        Assert.Single(GameObject.FindGameObjectsWithTag("Splash"));
        // At 10 units the jumper is enabled and the jump plays at speed 1; 3.2 s later the boss
        // sits near x = 24 and two splash copies exist, counted by tag because GameObject.Copy
        // copies the tag.
        player.transform.position = new Vector3(20, 0, 0);
        Run(1 / 32f);
        Assert.True(jumper.enabled);
        Assert.Equal(1, jump.animation["jump"].speed);
        Run(3.2f);
        Assert.Equal(24f, boss.transform.position.x, 0);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Splash").Length);
        Assert.Equal("jump", jump.animation.playing);
    }
}

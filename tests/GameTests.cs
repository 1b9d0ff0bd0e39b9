/*
 * Drives the game scene by scene through Game.Run and Host, then checks results through objects
 * found by name, their components and the static SavePlayerStats values. Load resets those shared
 * stats, the time scale, the quit flag and held keys before a scene loads, so each test starts
 * like a new game. Play also skips the level intro and moves the player. Game.Run takes a frame
 * count with an optional held key, or a click on a named object. Its returned text is expected to
 * start with the name of the scene that ends up loaded.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameTests()
    {
        // Runs once, before the first test uses the class.
        Game.Register();
    }

    // Loads a scene as a new game reaches it, with no key held.
    static void Load(int scene)
    {
        // Scene 0 is the menu, so currentLevel is kept at 1 or more. The values set here match
        // what a game over resets the stats to.
        SavePlayerStats.currentLevel = Math.Max(scene, 1);
        SavePlayerStats.lives = SavePlayerStats.maxlifes = 3;
        SavePlayerStats.timer = 300f;
        SavePlayerStats.running = false;
        Time.timeScale = 1f;
        Host.quit = false;
        Input.Hold();
        Host.Load(scene);
    }

    // Loads a level and skips its intro; the player has started.
    static PlayerMovement2 Play(int scene, float x = 0, float y = 0)
    {
        Load(scene);
        // Holding S for one frame skips the intro. The empty frame after it releases the key, so a
        // later press of any key counts as new.
        Game.Run("1 S");
        Game.Run("1");
        return Place(x, y);
    }

    static PlayerMovement2 Place(float x, float y)
    {
        PlayerMovement2 player = GameObject.Find("Player").GetComponent<PlayerMovement2>();
        player.transform.position = new Vector3(x, y, 0);
        return player;
    }

    static StringWriter Output()
    {
        StringWriter output = new StringWriter();
        // Console output goes to this writer for the rest of the test, so printed messages can be
        // read back.
        Console.SetOut(output);
        return output;
    }

    static int Count(string name)
    {
        // Only exact name matches among the objects Host.Active returns are counted, so removed
        // life icons, boosts and projectiles drop out.
        return Host.Active().Count(o => o.name == name);
    }

    // Runs the frames one at a time and records each new text of the story line.
    static List<string> Watch(int frames)
    {
        Text text = GameObject.Find("Text").GetComponent<Text>();
        List<string> shown = new List<string>();
        for (int frame = 0; frame < frames; frame++)
        {
            Game.Run("1");
            // A text is recorded only when it differs from the last recorded one. Each line
            // appears once however long it stays up, and the first frame is always recorded.
            if (shown.Count == 0 || shown[shown.Count - 1] != text.text)
            {
                shown.Add(text.text);
            }
        }
        return shown;
    }

    [Fact]
    public void MenuRestoresTimeChecksArrayPlaysAndExits()
    {
        StringWriter output = Output();
        Time.timeScale = 0f;
        Host.Load(0);
        Game.Run("1");
        Assert.Equal(1f, Time.timeScale);
        // The console lines the menu prints on load, joined with single spaces and with blank
        // lines dropped.
        Assert.Equal("76 Hello World Test Hello NEW ITEM World Test Hello World Test", string.Join(" ", output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries)));
        Assert.StartsWith("Level1", Game.Run("click playbtn"));
        Assert.NotNull(GameObject.Find("Intro").GetComponent<Level1StartScene>());
        // The play button has moved the game to Level1, so the menu is loaded again to reach the
        // exit button.
        Load(0);
        Game.Run("click exitbtn");
        Assert.True(Host.quit);
    }

    [Fact]
    public void IntroShowsItsLinesThenStartsThePlayerAndTimer()
    {
        Load(2);
        // The timer is set below the default 300 before any frame runs. The range check at the end
        // then shows the timer started from this value.
        SavePlayerStats.timer = 120f;
        PlayerMovement2 player = GameObject.Find("Player").GetComponent<PlayerMovement2>();
        List<string> shown = Watch(1150);
        Assert.False(player.enabled);
        // Skip(1) drops the first entry of the second Watch, which repeats the last text the first
        // one saw. The player is still disabled after 1150 frames and enabled within the next 100.
        shown.AddRange(Watch(100).Skip(1));
        Assert.Equal(new[] { "You reached the 3th floor.", "You are starting to feel tired, but you have to keep on, BECAUSE", "YOU ARE LATE!" }, shown);
        Assert.True(player.enabled);
        Assert.True(SavePlayerStats.running);
        // The timer started within the last 100 frames. At the 50 frames a second implied by the
        // thrower's 99 to 101 frame shot gap, that is at most 2 of its 120 seconds.
        Assert.InRange(GameObject.Find("Timer").GetComponent<Timer>().timer, 118f, 120f);
    }

    [Fact]
    public void IntroIsSkippedWithSAndOnAReloadWhileRunning()
    {
        Load(1);
        Game.Run("1 S");
        Assert.Null(GameObject.Find("Intro"));
        Assert.True(GameObject.Find("Player").GetComponent<PlayerMovement2>().enabled);
        Game.Run("1");
        // R reloads the level while the timer is running, and the reload must not bring the intro
        // back.
        Game.Run("1 R");
        Game.Run("1");
        Assert.Null(GameObject.Find("Intro"));
        Assert.True(GameObject.Find("Player").GetComponent<PlayerMovement2>().enabled);
    }

    [Fact]
    public void EndingShowsFiveLinesAndTheDeathButNeverStartsThePlayer()
    {
        Load(4);
        PlayerMovement2 player = GameObject.Find("Player").GetComponent<PlayerMovement2>();
        Animator animator = player.GetComponent<Animator>();
        List<string> shown = Watch(1550);
        Assert.False(animator.GetBool("Die"));
        // The death flag is still off after 1550 frames and on within the next 800. The final null
        // entry shows the story text is cleared at the end.
        shown.AddRange(Watch(800).Skip(1));
        Assert.Equal(new[]
        {
            "You did it! You reached the 7th floor just in time!",
            "You don't feel your legs and you can barely breath, but you did it!",
            "You ear a notification from discord, it's your class mate.",
            "-Hey where are you? The class is on the 2th floor!",
            "YOU ARE LATE!",
            null
        }, shown);
        Assert.True(animator.GetBool("Die"));
        Assert.False(player.enabled);
    }

    [Fact]
    public void PlayerWalksJumpsOncePerPressFliesAndTurnsImmortal()
    {
        PlayerMovement2 player = Play(1);
        SpriteRenderer sprite = player.GetComponent<SpriteRenderer>();
        // At the move force of 2 that boosts later return to, 25 frames, half a second, cover
        // about one unit.
        Game.Run("25 D");
        Assert.InRange(player.transform.position.x, 0.9f, 1.1f);
        Assert.False(sprite.flipX);
        Game.Run("10 A");
        Assert.InRange(player.transform.position.x, 0.5f, 0.7f);
        Assert.True(sprite.flipX);

        float peak = 0;
        // Space stays held for all 100 frames, yet the player rises only once, peaking between 0.7
        // and 0.9, and ends on the ground.
        for (int frame = 0; frame < 100; frame++)
        {
            Game.Run("1 Space");
            peak = Math.Max(peak, player.transform.position.y);
        }
        Assert.InRange(peak, 0.7f, 0.9f);
        Assert.InRange(player.transform.position.y, -0.01f, 0.01f);
        // A frame with no key releases Space, so the next hold starts a new jump.
        Game.Run("1");
        Game.Run("10 Space");
        Assert.True(player.transform.position.y > 0.3f);

        Game.Run("50");
        Game.Run("1 F");
        // After F, W lifts the player to about 1.9 in 25 frames, and S then brings it down to
        // about 1.1 in 10.
        Game.Run("25 W");
        Assert.InRange(player.transform.position.y, 1.8f, 2f);
        Game.Run("10 S");
        Assert.InRange(player.transform.position.y, 1f, 1.2f);

        Game.Run("1 I");
        Assert.True(player.immortality);
        // The empty frame releases I, so the second press turns immortality back off.
        Game.Run("1");
        Game.Run("1 I");
        Assert.False(player.immortality);
    }

    [Fact]
    public void EnemiesCostALifeUnlessStompedAndProjectilesCostOne()
    {
        PlayerMovement2 player = Play(1);
        Transform enemy = GameObject.Find("Enemy").transform;
        // Touching the enemy at ground level costs one life and removes one of the three life
        // icons.
        Place(enemy.position.x, 0);
        Game.Run("1");
        Assert.Equal(2, player.lifes);
        Assert.Equal(2, Count("Life"));

        // Starting one unit above the enemy, the player lands on it within 25 frames, which
        // removes the enemy and costs no life.
        Place(enemy.position.x, 1f);
        Game.Run("25");
        Assert.Null(GameObject.Find("Enemy"));
        Assert.Equal(2, player.lifes);

        // Standing at x 33 for 150 frames, the player is hit by a projectile and drops from 2
        // lives to 1.
        Place(33f, 0);
        Game.Run("150");
        Assert.Equal(1, player.lifes);
    }

    [Fact]
    public void FallingCostsALifeAndReturnsToTheLastCheckpoint()
    {
        PlayerMovement2 player = Play(1);
        // Holds D until a life is lost, capped at 500 frames so a player who never falls still
        // ends the loop.
        for (int frame = 0; player.lifes == 3 && frame < 500; frame++)
        {
            Game.Run("1 D");
        }
        Assert.Equal(2, player.lifes);
        // The checkpoint object is gone once reached, and the player comes back to it near x 4 on
        // the ground.
        Assert.Null(GameObject.Find("CheckPoint"));
        Assert.InRange(player.transform.position.x, 3.9f, 4.1f);
        Assert.InRange(player.transform.position.y, -0.1f, 0.1f);
    }

    [Fact]
    public void LastLifeShowsGameOverResetsTheStatsAndLoadsTheMenu()
    {
        // In Level2, y -6 costs a life on the next frame, and with one life left that is game
        // over.
        PlayerMovement2 player = Play(2, 0, -6f);
        player.lifes = 1;
        GameOver gameOver = GameObject.Find("GameOver").GetComponent<GameOver>();
        // gameOverMenu is a private instance field, so it is read by reflection.
        GameObject menu = (GameObject)typeof(GameOver).GetField("gameOverMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(gameOver);
        Assert.StartsWith("MainMenu", Game.Run("1"));
        Assert.Equal(0, player.lifes);
        Assert.True(menu.activeSelf);
        Assert.Equal(1, gameOver.worldAudio.pauseCount);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal((3, 3, 300f, false, 1), (SavePlayerStats.lives, SavePlayerStats.maxlifes, SavePlayerStats.timer, SavePlayerStats.running, SavePlayerStats.currentLevel));
    }

    [Fact]
    public void WinPointCarriesTheStatsToTheNextLevelAndLevel3ToTheEnding()
    {
        PlayerMovement2 player = Play(1, 40.9f);
        player.lifes = 4;
        player.maxLifes = 4;
        GameObject.Find("Timer").GetComponent<Timer>().timer = 100f;
        // x 40.9 in Level1 is just short of the win point, and ten frames of D reach it.
        Assert.StartsWith("Level2", Game.Run("10 D"));
        // The stats for Level2 carry the raised lives and maximum and the next level number.
        // Running stays false until the next intro ends, and the timer kept 99 to 100 of its 100
        // seconds.
        Assert.Equal((4, 4, 2, false), (SavePlayerStats.lives, SavePlayerStats.maxlifes, SavePlayerStats.currentLevel, SavePlayerStats.running));
        Assert.InRange(SavePlayerStats.timer, 99f, 100f);
        Game.Run("1 S");
        Game.Run("1");
        // The carried lives show as four icons. Being at y -6 in Level2 takes one of them a frame
        // later.
        Assert.Equal(4, Place(0, -6f).lifes);
        Assert.Equal(4, Count("Life"));
        Game.Run("1");
        Assert.Equal(3, Count("Life"));

        Play(3, 40.9f);
        // Level3's win point leads to LastScene.
        Assert.StartsWith("LastScene", Game.Run("10 D"));
    }

    [Fact]
    public void DeathPointCostsALifeAndReloadsAsRDoesKeepingTheLoss()
    {
        // x 36, y 0.6 in Level1 is at the death point, which reloads the level with a new player
        // object and one fewer life saved.
        GameObject first = Play(1, 36f, 0.6f).gameObject;
        Assert.StartsWith("Level1", Game.Run("10"));
        Assert.NotSame(first, GameObject.Find("Player"));
        Assert.Equal(2, SavePlayerStats.lives);
        Game.Run("2");
        GameObject second = GameObject.Find("Player");
        Assert.Equal(2, second.GetComponent<PlayerMovement2>().lifes);
        // R reloads the level the same way, and the new player keeps 2 lives rather than going
        // back to 3.
        Game.Run("1 R");
        Game.Run("2");
        Assert.NotSame(second, GameObject.Find("Player"));
        Assert.Equal(2, GameObject.Find("Player").GetComponent<PlayerMovement2>().lifes);
    }

    [Fact]
    public void TimerCountsDownAndAtZeroLoadsTheMenu()
    {
        Play(2);
        Timer timer = GameObject.Find("Timer").GetComponent<Timer>();
        timer.timer = 61.5f;
        // 61.5 seconds less the 50 frames of one second leaves 60.5, shown as minutes and seconds
        // beginning 1:0.
        Assert.Contains("| Time: 1:0", Game.Run("50"));
        timer.timer = 0.01f;
        // Reaching zero loads the menu and resets the saved stats as a game over does.
        Assert.StartsWith("MainMenu", Game.Run("2"));
        Assert.Equal((3, 3, 300f, false, 1), (SavePlayerStats.lives, SavePlayerStats.maxlifes, SavePlayerStats.timer, SavePlayerStats.running, SavePlayerStats.currentLevel));
    }

    [Fact]
    public void BoostsChangeThePlayerForTenSeconds()
    {
        PlayerMovement2 player = Play(1);
        foreach (string boost in new[] { "SpeedBoost", "JumpBoost", "ShieldBoost", "LifeBoost" })
        {
            Vector3 position = GameObject.Find(boost).transform.position;
            // Each boost is collected by placing the player 0.75 above it for one frame.
            Place(position.x, position.y + 0.75f);
            Game.Run("1");
        }
        Assert.Equal((4f, 5.2f, true), (player.moveForce, (float)Math.Round(player.jumpForce, 3), player.immortality));
        Assert.Equal((4, 4, 4, 4), (player.lifes, player.maxLifes, SavePlayerStats.maxlifes, Count("Life")));
        // 505 frames, just over ten seconds, end the timed boosts. Move force and jump force
        // return and immortality goes, but the extra life stays and no boost object is left.
        Game.Run("505");
        Assert.Equal((2f, 4f, false), (player.moveForce, (float)Math.Round(player.jumpForce, 3), player.immortality));
        Assert.Equal(4, player.lifes);
        Assert.Equal(0, Count("SpeedBoost") + Count("JumpBoost") + Count("ShieldBoost") + Count("LifeBoost"));
    }

    [Fact]
    public void MeleeEnemyTurnsAndFlipsAtMaxDistance()
    {
        Load(1);
        MeleeController enemy = GameObject.Find("Enemy").GetComponent<MeleeController>();
        Game.Run("45");
        // After 45 frames the enemy is near x 27.8 and unflipped. Within 10 more it reaches its
        // max distance, flips and reverses to a move force of -2.
        Assert.InRange(enemy.transform.position.x, 27.7f, 27.9f);
        Assert.False(enemy.spriteRenderer.flipX);
        Game.Run("10");
        Assert.True(enemy.spriteRenderer.flipX);
        Assert.Equal(-2f, enemy.moveForce);
        Assert.InRange(enemy.transform.position.x, 27.5f, 27.8f);
    }

    [Fact]
    public void ThrowerShootsEveryTwoSecondsAndItsShotsGoAfterTwoSecondsOrOnAnEnemy()
    {
        StringWriter output = Output();
        PlayerMovement2 player = Play(1, 39.5f);
        Animator animator = GameObject.Find("Thrower").GetComponent<Animator>();
        List<int> shots = new List<int>();
        // Records each frame whose console output from that frame alone reports a created bullet,
        // until there are two shots or 250 frames have run.
        for (int frame = 0; shots.Count < 2 && frame < 250; frame++)
        {
            int before = output.ToString().Length;
            Game.Run("1");
            if (output.ToString().IndexOf("bullet created", before) >= 0)
            {
                shots.Add(frame);
                Assert.True(animator.GetBool("Attacking"));
            }
        }
        Assert.InRange(shots[1] - shots[0], 99, 101);
        // The click on animFireArrow with ArrowReady leaves two projectiles in the scene after one
        // frame.
        Game.Run("click animFireArrow ArrowReady");
        Game.Run("1");
        Assert.Equal(2, Count("Projectile"));

        // With the player moved away to x 0, the thrower stops attacking. Its shots stay for 60
        // frames and are all gone 45 frames later, about two seconds after they were made.
        Place(0, 0);
        Game.Run("60");
        Assert.False(animator.GetBool("Attacking"));
        Assert.Equal(2, Count("Projectile"));
        Game.Run("45");
        Assert.Equal(0, Count("Projectile"));

        // At x 22.5 one new shot appears. Within 80 frames it is gone while the enemy remains and
        // the player has lost no life.
        Place(22.5f, 0);
        Game.Run("1");
        Assert.Equal(1, Count("Projectile"));
        Game.Run("80");
        Assert.Equal(0, Count("Projectile"));
        Assert.NotNull(GameObject.Find("Enemy"));
        Assert.Equal(3, player.lifes);
    }

    [Fact]
    public void CameraFollowsThePlayerAndTheMenuButtonLoadsTheMenu()
    {
        PlayerMovement2 player = Play(1);
        Game.Run("25 D");
        Vector3 camera = GameObject.Find("Camera").transform.position;
        // The camera takes the player's x and y and keeps z at -10.
        Assert.Equal((player.transform.position.x, player.transform.position.y, -10f), (camera.x, camera.y, camera.z));
        Assert.StartsWith("MainMenu", Game.Run("click GoMainMenu"));
    }
}

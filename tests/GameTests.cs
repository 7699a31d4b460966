/*
 * Drives the Gameplay, GameOver and Victory scenes through Program.Load and Program.Play and
 * checks the live components that Engine.All finds. Each test starts by loading a scene, which
 * clears Engine's object list, so no objects carry over from an earlier test. Frame counts turn
 * into time through the fixed 0.02-second deltaTime, so 50 frames make one second.
 */
using System;
using UnityEngine;
using Xunit;

// The stand-in's state is static, so every test stays in this one class.
public class GameTests
{
    /// <summary>
    /// Looked up again on each use, so after a reload it is the new scene's player.
    /// </summary>
    static Player Player => Engine.All<Player>()[0];

    // Loads Gameplay and runs its first frame.
    static void Start()
    {
        Program.Load("Gameplay");
        Program.Play("");
    }

    static void Until(Func<bool> done, string line = "")
    {
        // Stops after 500 calls without failing, and leaves the assertion that follows to report
        // it.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Program.Play(line);
        }
    }

    [Fact]
    public void WalkMovesAtSpeedAndTurnsToFaceTheWay()
    {
        Start();
        Program.Play("right 10");
        // Start leaves the player at x 0, so after 10 frames it should be at 10 × 0.02 × Speed, to
        // three decimals.
        Assert.Equal(10 * Time.deltaTime * Player.Speed, Player.transform.position.x, 3);
        Program.Play("left");
        Program.Play("");
        Assert.True(Player.transform.right.x < 0);
    }

    [Fact]
    public void JumpOnlyFromTheGroundAndLandsGrounded()
    {
        Start();
        // Jump counts only on the first of the 5 frames, so by the end the player is already above
        // its start y of 0.5.
        Program.Play("jump 5");
        Assert.True(Player.transform.position.y > 0.5f && !Player.isGrounded);
        float rising = Player.rb.velocity.y;
        // A jump pressed in the air must add no speed, so gravity leaves the velocity lower than
        // it was one frame before.
        Program.Play("jump");
        Assert.True(Player.rb.velocity.y < rising);
        Until(() => Player.isGrounded);
        Assert.True(Player.isGrounded);
    }

    [Fact]
    public void ShotsSpendAmmoStopAtWallsAndTwoHitsKillTheEnemy()
    {
        Start();
        var enemy = Engine.All<Enemy>()[0];
        // The first shot flies left, away from the enemy at x 6, and leaves its health at 5; the
        // next takes it to 2, so a hit costs 3 and a third shot kills it.
        Program.Play("left fire");
        Assert.Equal(9, Player.currentAmmo);
        Assert.Single(Engine.All<bullet>());
        Until(() => Engine.All<bullet>().Count == 0);
        Assert.Equal(5, enemy.health);
        Program.Play("right fire");
        Until(() => Engine.All<bullet>().Count == 0);
        Assert.Equal(2, enemy.health);
        Program.Play("fire");
        Until(() => Engine.All<bullet>().Count == 0);
        Assert.Empty(Engine.All<Enemy>());
        Player.currentAmmo = 0;
        Program.Play("fire");
        Assert.Equal(0, Player.currentAmmo);
        Assert.Empty(Engine.All<bullet>());
    }

    [Fact]
    public void QReloadsOnlyAtOneRoundOrFewer()
    {
        Start();
        Player.currentAmmo = 1;
        Program.Play("q");
        Assert.Equal(10, Player.currentAmmo);
        Player.currentAmmo = 2;
        Program.Play("q");
        Assert.Equal(2, Player.currentAmmo);
    }

    [Fact]
    public void AmmoCounterShowsRoundsAndTheReloadPrompt()
    {
        Start();
        Assert.Equal("Ammo: 10 / 10", Player.ammoCounter.ammo.text);
        // Fire counts only on the first of the two frames, so only one round is spent.
        Program.Play("fire 2");
        Assert.Equal("Ammo: 9 / 10", Player.ammoCounter.ammo.text);
        Player.currentAmmo = 0;
        Program.Play("");
        Assert.Equal("Out of Ammo press Q to Reaload", Player.ammoCounter.ammo.text);
        Assert.Throws<FormatException>(() => Player.ammoCounter.setAmmo("10", "ten"));
    }

    [Fact]
    public void HealthBarStartsFullAndFallsWithAnEnemyHit()
    {
        Start();
        Assert.Equal(5, Player.healthBar.slider.value);
        // Waits for an enemy bullet to reach the player; the slider must follow currentHealth down
        // to 4.
        Until(() => Player.currentHealth < 5);
        Assert.Equal(4, Player.healthBar.slider.value);
    }

    [Fact]
    public void EnemyTurnsAtBothEndsOfItsPatrol()
    {
        Start();
        var enemy = Engine.All<EnemyActing>()[0];
        // Starting from x 6, the enemy turns once it is past about 11, and on the way back it
        // turns at about 6.
        Until(() => !enemy.MoveRight);
        Assert.InRange(enemy.transform.position.x, 11f, 11.21f);
        Program.Play("");
        Assert.True(enemy.transform.right.x < 0);
        Until(() => enemy.MoveRight);
        Assert.InRange(enemy.transform.position.x, 5.79f, 6f);
    }

    [Fact]
    public void EnemyFiresEachSecondAndAHitTakesOneHealth()
    {
        Start();
        // Start ran 1 frame, so no enemy bullet exists after 49 frames but one does by 51, and the
        // next comes about 50 frames after that.
        Program.Play("48");
        Assert.Empty(Engine.All<EnemyBullet>());
        Program.Play("2");
        Assert.Single(Engine.All<EnemyBullet>());
        Program.Play("49");
        Assert.Empty(Engine.All<EnemyBullet>());
        Assert.Equal(4, Player.currentHealth);
        Program.Play("2");
        Assert.Single(Engine.All<EnemyBullet>());
    }

    [Fact]
    public void NoHealthLoadsGameOver()
    {
        Start();
        // Taking 4 of 5 health keeps the scene; the last point requests GameOver, which loads at
        // the end of the following frame.
        Player.takeDamage(4);
        Program.Play("");
        Assert.Equal("Gameplay", Engine.scene);
        Player.takeDamage(1);
        Program.Play("");
        Assert.Equal("GameOver", Engine.scene);
    }

    [Fact]
    public void TouchingTheWinBoxLoadsVictory()
    {
        Start();
        Until(() => Engine.scene != "Gameplay", "right");
        Assert.Equal("Victory", Engine.scene);
    }

    [Fact]
    public void RReloadsGameplayFromTheStart()
    {
        Start();
        var old = Player;
        Program.Play("fire");
        old.takeDamage(1);
        // R requests the reload, which happens at the end of that frame; the extra frame runs the
        // new player's Awake and Start.
        Program.Play("r");
        Program.Play("");
        Assert.NotSame(old, Player);
        Assert.Equal(5, Player.currentHealth);
        Assert.Equal(10, Player.currentAmmo);
    }

    [Theory, InlineData("GameOver"), InlineData("Victory")]
    public void RestartButtonLoadsGameplay(string scene)
    {
        // The click frame runs the new buttons' Awake and Start before invoking onClick, so no
        // Start call is needed here.
        Program.Load(scene);
        Program.Play("click Restart");
        Assert.Equal("Gameplay", Engine.scene);
    }

    [Theory, InlineData("GameOver"), InlineData("Victory")]
    public void ExitButtonQuits(string scene)
    {
        bool quit = false;
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        Program.Load(scene);
        Program.Play("click Exit");
        Application.quitting -= quitting;
        Assert.True(quit);
    }
}

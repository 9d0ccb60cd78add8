/*
 * Checks the player's own movement: walking, jumping, mouse look, stat refill and HUD fills, then
 * the separate Body, Drifter and Follower objects of the level. Positions are read with At and
 * components with Get after input lines run through Play.Lines.
 */
using UnityEngine;
using Xunit;
using static Level;
using static Play;

public class PlayerTests
{
    [Fact]
    public void WalkMovesAgainstThePlayersOwnAxes()
    {
        Level.Start();
        Lines("20 W");
        // Twenty steps of W move the player 1 unit toward -z, and twenty of D move it 1 unit
        // toward -x, against its forward and right.
        Assert.Equal(-1, At("Player").z, 3);
        Lines("20 D");
        Assert.Equal(-1, At("Player").x, 3);
        // After a 90-degree turn, W moves along -x and z stays at -1.
        Lines("1 MouseX=90", "20 W");
        Assert.Equal(-2, At("Player").x, 3);
        Assert.Equal(-1, At("Player").z, 3);
    }

    [Fact]
    public void JumpLeavesTheGroundOnlyFromItAndLandsOnIt()
    {
        Level.Start();
        Rigidbody rb = Get<Rigidbody>("Player");
        Lines("1 Space", "1");
        Assert.True(At("Player").y > 1.5f);
        // A second Space in mid-air does not push the player up again, so the player is already
        // falling.
        Lines("1 Space", "1");
        Assert.True(rb.velocity.y < 0);
        Lines("20");
        // Twenty steps later the player rests at y = 1 with no vertical speed.
        Assert.Equal(1, At("Player").y, 3);
        Assert.Equal(0, rb.velocity.y);
    }

    [Fact]
    public void StatsStartFromTheGameManagerRefillAndShowOnTheHud()
    {
        Level.Start();
        Player2 hero = Get<Player2>("Player");
        Assert.Equal(new float[] { 10, 100, 100, 0 }, new[] { hero.hp, hero.mana, hero.energy, hero.xp });
        hero.energy = 50;
        hero.hp = 4;
        // Q drops mana to 80, and over the next 150 steps it refills to 81 while energy goes from
        // 50 to 52.
        Lines("1 Q", "150");
        Assert.Equal(81, hero.mana, 2);
        Assert.Equal(52, hero.energy, 1);
        // Each bar shows stat over its maximum, for example hp 4 of 10 gives 0.4 and mana 81 of
        // 100 gives 0.81.
        Assert.Equal(0.4f, hero.hpBar.fillAmount, 3);
        Assert.Equal(0, hero.xpBar.fillAmount);
        Assert.Equal(0.81f, hero.manaBar.fillAmount, 3);
        Assert.Equal(0.52f, hero.energyBar.fillAmount, 2);
    }

    [Fact]
    public void MouseLookTurnsThePlayerAndPitchesTheCameraUnlessSpinning()
    {
        Level.Start();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Transform view = GameObject.Find("Main Camera").transform;
        Lines("1 MouseX=30 MouseY=10");
        Assert.Equal(30, GameObject.Find("Player").transform.rotation.eulerAngles.y, 2);
        // MouseY = 10 pitches the camera to 350, that is up by 10.
        Assert.Equal(350, view.rotation.eulerAngles.x, 2);
        Lines("1 E MouseX=30 MouseY=10");
        // While spinning, yaw grows by the spin's 10 rather than MouseX's 30 (30 to 40), and the
        // pitch stays at 350.
        Assert.Equal(40, GameObject.Find("Player").transform.rotation.eulerAngles.y, 2);
        Assert.Equal(350, view.rotation.eulerAngles.x, 2);
    }

    [Fact]
    public void PlayerControllerWalksAndJumpsOnlyNearGroundOncePerSecond()
    {
        Level.Start();
        Rigidbody body = Get<Rigidbody>("Body");
        Lines("10 W");
        Assert.Equal(19.5f, body.position.z, 3);
        // A jump from the ground sets an upward speed of 2.
        Lines("1 Space", "2");
        Assert.Equal(2, body.velocity.y, 3);
        // A second Space one step later changes nothing, and another one sixty steps on also reads
        // 2.
        Lines("1 Space", "1");
        Assert.Equal(2, body.velocity.y, 3);
        Lines("60", "1 Space", "1");
        Assert.Equal(2, body.velocity.y, 3);
    }

    [Fact]
    public void ConstantVelocityGrowsEveryStep()
    {
        Level.Start();
        Lines("49");
        Assert.Equal(0.5f, Get<Rigidbody>("Drifter").velocity.x, 4);
        // After 49 steps the Drifter's velocity is 0.5 along x and its x is 20.255.
        Assert.Equal(20.255f, At("Drifter").x, 3);
    }

    [Fact]
    public void NewCameraFollowsThePlayer()
    {
        Level.Start();
        Lines("20 W A");
        // The follower sits exactly on the player; A has moved both 1 unit toward +x.
        Assert.True(At("Follower") == At("Player"));
        Assert.Equal(1, At("Follower").x, 3);
    }
}

/*
 * Drives the elevator level with mouse turns, clicks and walking, and checks the doors, the car's
 * movement and the scene changes read back through SceneManager. The tests cover the call button,
 * the reach of the click, Button2, the timed ride that loads Lvl2 with the carried stats, and the
 * reloads after death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Level;
using static Play;

public class LevelTests
{
    [Fact]
    public void HoldingTheCallButtonOpensTheDoorsAndSendsTheCarForASecond()
    {
        Level.Start();
        // Turning 90 degrees faces the call button, and five steps of held Mouse0 press it.
        Lines("1 MouseX=90", "5 Mouse0");
        Assert.True(Get<ElevDoor>("Door1").open && Get<ElevDoor>("Door2").open);
        Lines("40");
        // Forty steps later the car is at y = -0.9, and the doors have slid out to z = -1.9 and
        // 1.9.
        Assert.Equal(-0.9f, At("Car").y, 2);
        Assert.Equal(-1.9f, At("Door1").z, 2);
        Assert.Equal(1.9f, At("Door2").z, 2);
        Lines("60");
        // Sixty steps after that the car has climbed back to between -0.47 and -0.44.
        Assert.InRange(At("Car").y, -0.47f, -0.44f);
        // Sent again, the car goes down for a full second once more.
        Lines("25", "5 Mouse0", "46");
        // Forty-six steps after the second press go is still set; one step more clears it.
        Assert.True(Get<Button1>("Car").go);
        Lines("1");
        Assert.False(Get<Button1>("Car").go);
    }

    [Fact]
    public void ClickingReachesTheButtonFurtherThanTheCamera()
    {
        Level.Start();
        // Even after backing away 40 steps, the press still opens the doors and sends the car.
        Lines("1 MouseX=90", "40 S", "5 Mouse0");
        Assert.True(Get<ElevDoor>("Door1").open);
        Assert.True(Get<Button1>("Car").go);
    }

    [Fact]
    public void Button2ClosesTheDoorsAndStartsItsOwnButton()
    {
        Level.Start();
        Lines("1 MouseX=90", "5 Mouse0", "50", "1 MouseX=180", "5 Mouse0");
        Assert.False(Get<ElevDoor>("Door1").open || Get<ElevDoor>("Door2").open);
        Assert.True(Get<Button1>("Button2").go);
        Lines("60");
        // Sixty steps after Button2 is pressed the doors are back at z = -1 and 1.
        Assert.Equal(-1, At("Door1").z, 3);
        Assert.Equal(1, At("Door2").z, 3);
    }

    [Fact]
    public void FiveSecondsOnTheSentCarLoadLvl2WithTheStatsAndFKeepsThem()
    {
        Level.Start();
        // Q spends 20 mana before the ride, so the stat that is carried over differs from a fresh
        // 100.
        Lines("1 Q", "1 MouseX=90", "30 W", "5 Mouse0", "240");
        Assert.Equal("Lvl1", SceneManager.GetActiveScene().name);
        // After 240 steps on the sent car Lvl1 is still active, and 20 steps later it is Lvl2.
        Lines("20");
        Assert.Equal("Lvl2", SceneManager.GetActiveScene().name);
        float carried = Get<GameManager>("GameManager").mana;
        Assert.InRange(carried, 81, 82);
        Lines("1 Q", "1 F", "1");
        // After the Q spend, F puts the player's mana back at the carried value, so the spend is
        // not kept.
        Assert.Equal(carried, Get<Player2>("Player").mana, 1);
    }

    [Fact]
    public void SteppingOffTheFloorClearsTheCount()
    {
        Level.Start();
        Button1 car = Get<Button1>("Car");
        Lines("1 MouseX=90", "30 W", "5 Mouse0", "100", "30 S");
        Assert.Equal(0, car.Utime);
        // With the car not sent again, even 300 steps on it leave Lvl1 active.
        Lines("30 W", "300");
        Assert.Equal("Lvl1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DeathAndFReloadLvl1WithFreshStats()
    {
        Level.Start();
        GameManager first = Get<GameManager>("GameManager");
        Get<Player2>("Player").hp = 0;
        Lines("2");
        // Two steps after hp reaches 0 the scene has been reloaded with a new GameManager and hp
        // back at 10.
        Assert.NotSame(first, Get<GameManager>("GameManager"));
        Assert.Equal(10, Get<Player2>("Player").hp);
        Lines("1 Q", "1 F", "1");
        Assert.Equal("Lvl1", SceneManager.GetActiveScene().name);
        // Pressed in Lvl1, F stays in Lvl1 and restores mana to 100 after the Q spend.
        Assert.Equal(100, Get<Player2>("Player").mana);
    }
}

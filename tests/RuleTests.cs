/*
 * Checks game rules with xunit. Each test starts a game through the statically imported JobTests
 * helpers, drives it with taps, waits and steering, then asserts on objects found by name. The
 * cases cover plane unlocking, per-level setup, bomb bursts, tank aim, the launcher warning and
 * power-up placement.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

// The rules and branches the jobs rest on.
public class RuleTests
{
    /// <summary>
    /// These cases put plane 2's unlock between maxLevel 9 and 10, and plane 3 is open at 15.
    /// </summary>
    [Theory]
    [InlineData(4, 1, false)]
    [InlineData(9, 2, false)]
    [InlineData(10, 2, true)]
    [InlineData(15, 3, true)]
    public void PlanesUnlockAboveTheirMaxLevel(int maxLevel, int plane, bool unlocked)
    {
        Begin(1, ("maxLevel", maxLevel));
        Host.Open("planes");
        for (int i = 0; i < plane; i++)
        {
            Host.Tap("planes", "next");
        }
        // An active back control counts as the plane being unlocked.
        Assert.Equal(unlocked, Active("back"));
    }

    [Theory]
    [InlineData(1, "terrain0", -0.6f, 0, 0, 0)]
    [InlineData(6, "terrain2", -0.6f, 0, 1, 3)]
    [InlineData(9, "terrain3", -0.6f, 0, 2, 4)]
    [InlineData(12, "terrain4", -1.5f, 448, 3, 0)]
    public void LevelSetsTerrainStartingScoreLaunchersAndSkyEnemies(int level, string terrain, float y, int score, int launchers, int skyEnemies)
    {
        Play(level);
        Assert.Equal(y, Assert.Single(All(terrain)).transform.position.y, 3);
        Assert.Equal(score, Master.scoreCount);
        Assert.Equal(launchers, All("launcher").Length);
        Assert.Equal(skyEnemies, All("helicopter").Length + All("jet").Length);
    }

    [Fact]
    public void BombsDropInBurstsUpToTheBombCountThenCoolDown()
    {
        Play(1);
        for (int i = 1; i <= 4; i++)
        {
            Host.Tap("master", "dropBomb");
            // Taps one to three expect one to three bombs, and the fourth tap still expects three,
            // the burst limit.
            Assert.Equal(i < 4 ? i : 3, All("bomb(").Length);
            Host.Wait(0.27f);
        }
        // After a one-second pause a single tap must leave exactly one bomb, so the cooldown has
        // ended.
        Host.Wait(1);
        Host.Tap("master", "dropBomb");
        Assert.Single(All("bomb("));
    }

    [Fact]
    public void TankAimsAheadOfAPlaneFlyingAcrossItsSightLine()
    {
        Play(2);
        Host.Wait(1);
        Transform tank = All("tank1")[0].transform;
        Place(tank.position + new Vector3(3 * tank.localScale.x, 0.2f, 0), 90);
        Host.Wait(0.1f);
        Vector2 velocity = Assert.Single(All("bullet")).GetComponent<Rigidbody2D>().velocity;
        // A positive product means the bullet moves in the direction the tank's x scale faces,
        // toward the plane placed ahead of it.
        Assert.True(velocity.x * tank.localScale.x > 0);
        Assert.InRange(velocity.y, 1.5f, 4);
    }

    [Fact]
    public void LauncherWarningShowsOnTheFirstLaunchEverOnly()
    {
        Play(4, ("notFirstLaunch", 1));
        Steer(-140, 0);
        Host.Release();
        Host.Wait(3.3f);
        Assert.False(Active("launcherWarning"));
        Assert.Contains(All("missile"), m => m.GetComponent<Rigidbody2D>().velocity.magnitude > 0);
    }

    [Fact]
    public void PowerUpBeyondTheTerrainsEndLandsOnItsEdge()
    {
        Play(8);
        Host.Wait(10.2f);
        Vector3 place = Assert.Single(All("bombPowerUp")).transform.position;
        // The power-up is expected at x 19, the terrain's edge.
        Assert.Equal(19, place.x);
        Assert.InRange(place.y, -0.1f, 0);
    }
}

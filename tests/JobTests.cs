/*
 * Plays the game through xUnit facts. Each fact starts with Begin, directly or through Play, which
 * clears PlayerPrefs, stores the given keys, resets Time.timeScale, Engine.frameTime, the held
 * finger and the Random seed, loads a scene and runs one frame. The fact then acts through Host
 * and checks texts, active flags, positions, prefs and the score. Play only adds currentLevel,
 * startingLevel and isFirstLevel to the prefs and loads scene 2. Objects are found by exact name
 * through Scenes.Named or by name prefix through All, so renaming a scene object breaks these
 * checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, played through the scenes of example/ as a player would.
public class JobTests
{
    // A clean start: no stored settings, time running, a fixed seed, the finger up, then the scene
    // and its first frame.
    internal static void Begin(int scene, params (string key, int value)[] prefs)
    {
        // Clearing first keeps prefs stored by an earlier test out of this one; the given keys go
        // in before Scenes.Load, so they are in place when the scene loads.
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        // Pause and the ad panel leave this static at 0, as the asserts below show, so every test
        // puts it back to 1.
        Time.timeScale = 1;
        Engine.frameTime = 1 / 60f;
        Input.mouseHeld = false;
        // Seed 1 makes values drawn from UnityEngine.Random the same on every run.
        Random.InitState(1);
        Scenes.Load(scene);
        Engine.Frame();
    }

    // The game at a level, as the menu's play starts a run there.
    internal static void Play(int level, params (string, int)[] prefs) =>
        Begin(2, prefs.Concat(new[] { ("currentLevel", level), ("startingLevel", level), ("isFirstLevel", 1) }).ToArray());

    internal static string Text(string name) => Scenes.Named(name).GetComponent<Text>().text;
    internal static bool Active(string name) => Scenes.Named(name).activeSelf;
    /// <summary>
    /// Matches by prefix, so clones named like "jeep(Clone)" count under "jeep".
    /// </summary>
    internal static GameObject[] All(string name) => Object.FindObjectsOfType<GameObject>().Where(g => g.name.StartsWith(name)).ToArray();
    internal static GameObject Plane => GameObject.FindGameObjectWithTag("PLAYER");
    internal static Init Master => Scenes.Named("master").GetComponent<Init>();

    // The finger down on the joystick's centre, then moved by dx, dy.
    internal static void Steer(float dx, float dy)
    {
        Host.Drag(200, 200);
        Host.Drag(200 + dx, 200 + dy);
    }

    // The plane put at a place, turned to the angle and set to hold it.
    internal static void Place(Vector3 position, float angle)
    {
        Plane.GetComponent<Movement>().rotation = angle;
        Plane.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        Plane.transform.position = position;
    }

    // Dives through the ground and climbs back through it, once a hit.
    internal static void Crash(int hits)
    {
        for (int i = 0; i < hits; i++)
        {
            // Even hits steer down by 140 and odd ones up, so Crash(3) goes down, up, down, each
            // held 2.5 s before release.
            Steer(0, i % 2 == 0 ? -140 : 140);
            Host.Wait(2.5f);
            Host.Release();
        }
    }

    [Fact]
    public void SplashFadesToBlackThenLoadsTheMenu()
    {
        Begin(0);
        // At 2.3 s scene 0 is still loaded and the splash is part faded (alpha 0.4 to 0.8); 0.3 s
        // later scene 1 is loaded.
        Host.Wait(2.3f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.InRange(Scenes.Named("splash").GetComponent<SpriteRenderer>().color.a, 0.4f, 0.8f);
        Host.Wait(0.3f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void FastModeIsStoredAndFliesThePlaneAtFive()
    {
        Begin(1);
        Host.Tap("modes", "fastClick");
        Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
        Assert.True(Active("fastTick"));
        Assert.False(Active("normalTick"));
        Host.Tap("levels", "play");
        Host.Wait(1);
        Assert.Equal(5, Plane.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
    }

    [Fact]
    public void LockedLevelHidesPlayUntilReachedThreeTimes()
    {
        // With l4 at 2, level 4 shows as locked. Begin then starts over with l4 at 3, and the same
        // steps show play and start level 4.
        Begin(1, ("l4", 2));
        Host.Tap("levels", "next");
        Assert.Equal("4", Text("levelName"));
        Assert.False(Active("play"));
        Assert.True(Active("levelLocked"));

        Begin(1, ("l4", 3));
        Host.Tap("levels", "next");
        Assert.True(Active("play"));
        Host.Tap("levels", "play");
        Host.Wait(0.1f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("LEVEL 4", Text("level"));
    }

    [Fact]
    public void PlaneSelectKeepsTheLastUnlockedPlaneAndTheGameFliesIt()
    {
        Begin(1, ("maxLevel", 5));
        Host.Open("planes");
        Host.Tap("planes", "next");
        Assert.True(Active("back"));
        Host.Tap("planes", "next");
        Assert.False(Active("back"));
        Assert.Equal("reachLevel10", Scenes.Named("planeLevelText").GetComponent<Image>().sprite.name);
        Host.Tap("planes", "back");
        Host.Wait(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("currentPlane"));
        Assert.Equal(1, Application.loadedLevel);
        Host.Tap("levels", "play");
        Host.Wait(0.1f);
        Assert.Equal("plane1(Clone)", Plane.name);
    }

    [Fact]
    public void ControlLayoutIsStoredShownAgainAndPlacesTheGameControls()
    {
        Begin(1);
        Host.Open("layout");
        // The first drag takes the bomb button from 1100, 150 to 900, 500 and the second takes the
        // joystick from 200, 200 to 300, 250, each released before the next.
        Host.Drag(1100, 150);
        Host.Drag(900, 500);
        Host.Release();
        Host.Drag(200, 200);
        Host.Drag(300, 250);
        Host.Release();
        Host.Tap("layout", "done");
        Host.Wait(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("HasConfigured"));
        Host.Open("layout");
        Assert.Equal(new Vector2(900, 500), (Vector2)Scenes.Named("layoutBomb").transform.position);
        Assert.Equal(new Vector2(300, 250), (Vector2)Scenes.Named("layoutJoystick").transform.position);
        Host.Tap("levels", "play");
        Host.Wait(0.1f);
        Assert.Equal(new Vector2(900, 500), (Vector2)Scenes.Named("bombButton").transform.position);
        // The game's joystick is checked at 450, 100, not at the 300, 250 where the layout
        // joystick was put.
        Assert.Equal(new Vector2(450, 100), (Vector2)Scenes.Named("joystick").transform.position);
    }

    [Fact]
    public void LevelStartSetsUpTheLevelAndTheRun()
    {
        Play(4, ("soundDisabled", 1));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("LEVEL 4", Text("level"));
        Assert.Equal(44, Master.scoreCount);
        Assert.Equal("3", Text("bombCount"));
        Assert.Equal("1", Text("shockWaveCount"));
        Assert.Single(All("terrain1"));
        Assert.Single(All("launcher"));
        Assert.Equal(1, PlayerPrefs.GetInt("l4"));
        Assert.Equal(4, PlayerPrefs.GetInt("maxLevel"));
        Assert.Same(Plane, Camera.main.GetComponent<Mover>().target);
        Assert.True(Scenes.Named("fade").GetComponent<Image>().color.a < 1);
    }

    [Fact]
    public void PlaneTurnsTowardTheJoystickAndFlipsFlyingLeft()
    {
        Play(1);
        Steer(-140, 0);
        Host.Release();
        Host.Wait(2);
        // Two seconds after steering left, the plane flies left faster than 2.9, is flipped by a
        // localScale.y of -1, and the camera has moved to negative x.
        Assert.True(Plane.GetComponent<Rigidbody2D>().velocity.x < -2.9f);
        Assert.Equal(-1, Plane.transform.localScale.y);
        Assert.True(Camera.main.transform.position.x < 0);
    }

    [Fact]
    public void EnemiesComeInAndDriveAlongTheTerrain()
    {
        Play(3);
        Host.Wait(1);
        foreach (string enemy in new[] { "jeep", "vehicle", "tank1", "tank2" })
        {
            Vector3 place = Assert.Single(All(enemy)).transform.position;
            // Each enemy kind is found once, 17 to 18.5 units from x = 0 on either side, at a y of
            // 0.2 to two places.
            Assert.InRange(Mathf.Abs(place.x), 17, 18.5f);
            Assert.Equal(0.2f, place.y, 2);
        }
        Transform helicopter = Assert.Single(All("helicopter")).transform;
        float x = helicopter.position.x;
        Host.Wait(1);
        Assert.Equal(2, Mathf.Abs(helicopter.position.x - x), 1);
        Assert.NotEqual(Quaternion.identity.w, helicopter.GetChild(0).rotation.w);
        Vector3 bird = Scenes.Named("bird").transform.position;
        Assert.Equal((-2, 7), ((int)System.Math.Round(bird.x), (int)System.Math.Round(bird.y)));
        Host.Wait(4);
        Assert.Equal(2, All("jeep").Length);
    }

    [Fact]
    public void EnemiesAndTheCameraKeepTheirSpeedAtThirtyFramesASecond()
    {
        // Begin resets Engine.frameTime to 1/60, so Run sets it only after Play; it returns the
        // jeep's and the camera's x after two seconds.
        float[] Run(float frameTime)
        {
            Play(3);
            Engine.frameTime = frameTime;
            Host.Wait(2);
            return new[] { All("jeep")[0].transform.position.x, Camera.main.transform.position.x };
        }
        float[] sixty = Run(1 / 60f), thirty = Run(1 / 30f);
        Assert.Equal(sixty[0], thirty[0], 0.1f);
        Assert.Equal(sixty[1], thirty[1], 0.1f);
    }

    [Fact]
    public void CannonFiresAtThePlaneInRangeAndLaunchersFireHomingMissiles()
    {
        Play(4);
        Host.Wait(4);
        Assert.Single(All("shell"));
        Steer(-140, 0);
        Host.Release();
        Host.Wait(7);
        Assert.True(Active("launcherWarning"));
        Assert.Equal(4, All("missile").Max(m => m.GetComponent<Rigidbody2D>().velocity.magnitude), 2);
    }

    [Fact]
    public void BombDroppedAheadOfAJeepDestroysItAndScores()
    {
        Play(1);
        Host.Wait(0.1f);
        GameObject jeep = All("jeep")[0];
        // Frames run one at a time until the jeep is at most 4 units ahead of the plane in x.
        while (jeep.transform.position.x - Plane.transform.position.x > 4)
        {
            Engine.Frame();
        }
        Host.Tap("master", "dropBomb");
        Host.Wait(2.5f);
        Assert.Equal(1, Master.scoreCount);
        Assert.True(jeep == null);
    }

    [Fact]
    public void TankHitAgainWhileItBurnsScoresOnce()
    {
        Play(5);
        Host.Wait(5);
        Transform tank = All("tank2")[0].transform;
        // The plane goes 1.2 above the tank, shifted in x by half the tank's localScale.x, and
        // points at -90 degrees.
        Place(tank.position + new Vector3(tank.localScale.x / 2, 1.2f, 0), -90);
        Host.Tap("master", "dropBomb");
        Host.Wait(0.27f);
        Host.Tap("master", "dropBomb");
        Host.Wait(1.5f);
        Assert.Equal(4, Master.scoreCount);
    }

    [Fact]
    public void ShockWaveUsesAChargeAndDestroysWhatItTouches()
    {
        Play(1, ("currentPlane", 1));
        Host.Wait(3);
        GameObject jeep = All("jeep")[0];
        Host.Tap("master", "shockwave");
        Host.Wait(0.5f);
        Host.Tap("master", "shockwave");
        Assert.Equal("1", Text("shockWaveCount"));
        Host.Wait(2);
        Assert.True(jeep == null);
        Assert.Equal(1, Master.scoreCount);
        Host.Tap("master", "shockwave");
        Assert.Equal("0", Text("shockWaveCount"));
    }

    [Fact]
    public void PowerUpRisesFromTheGroundAndGivesABomb()
    {
        Play(2);
        Steer(0, -140);
        Host.Wait(1.5f);
        Assert.Empty(All("bombPowerUp"));
        Assert.Equal("4", Text("bombCount"));
    }

    [Fact]
    public void HitsTakeHealthAndAtZeroTheAdPanelShowsTheScores()
    {
        // The stored high score of 10 is below the run's 44, so it is replaced by 44.
        Play(4, ("highScore", 10));
        Crash(3);
        Assert.True(Active("adPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("44", Text("adScore"));
        Assert.Equal("44", Text("adHighScore"));
        Assert.Equal(44, PlayerPrefs.GetInt("highScore"));
    }

    [Fact]
    public void LevelCompleteFadesOutAndCarriesTheRunToTheNextLevel()
    {
        Play(1);
        Host.Wait(8);
        Steer(-140, 0);
        Host.Release();
        Host.Wait(7.5f);
        Host.Tap("master", "shockwave");
        Host.Wait(3);
        Assert.InRange(Scenes.Named("fade").GetComponent<Image>().color.a, 0.1f, 0.99f);
        Host.Wait(1);
        Assert.Equal("LEVEL 2", Text("level"));
        Assert.Equal(4, Master.scoreCount);
        Assert.Equal("0", Text("shockWaveCount"));
    }

    [Fact]
    public void PauseStopsAndResumesRestartAndMenuLeave()
    {
        // currentLevel is 5 but startingLevel is 4, and the restart below goes back to level 4
        // with a score of 44.
        Begin(2, ("currentLevel", 5), ("startingLevel", 4));
        Host.Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("pausePanel"));
        Vector3 place = Plane.transform.position;
        Host.Wait(1);
        // With timeScale at 0, a second of waiting leaves the plane exactly where it was.
        Assert.Equal(place, Plane.transform.position);
        Host.Tap("master", "play");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("pausePanel"));
        Host.Tap("master", "restart");
        Host.Wait(0.1f);
        Assert.Equal("LEVEL 4", Text("level"));
        Assert.Equal(44, Master.scoreCount);
        Host.Tap("master", "returnToMenu");
        Host.Wait(0.1f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void AdAfterThreeHundredSecondsRestartsTheLevelThenTheGameIsOver()
    {
        Play(4);
        Crash(3);
        // The first ad is watched only after 300 s; it restarts level 4 with timeScale 1, 3 bombs,
        // a score of 44 and heath 3.
        Host.Wait(300);
        Host.Tap("master", "watchAd");
        Host.Wait(0.1f);
        Assert.Equal("LEVEL 4", Text("level"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(("3", 44), (Text("bombCount"), Master.scoreCount));
        Assert.Equal(3, Plane.GetComponent<CollisionHandler>().heath);

        Crash(3);
        Host.Tap("master", "watchAd");
        // Right after that restart, the ad is refused with a notice; after another 300 s the ad
        // tap leads to the game over panel.
        Assert.StartsWith("YOU CAN VIEW AD AFTER 29", Text("adNotice"));
        Assert.True(Active("adNotice"));
        Host.Wait(300);
        Host.Tap("master", "watchAd");
        Host.Wait(0.1f);
        Assert.True(Active("gameOverPanel"));
        Assert.Equal("44", Text("gameOverScore"));
    }
}

/*
 * Runs one level of the game scene. Awake reads the chosen level and plane from PlayerPrefs, works
 * out how many of each ground enemy the level allows, and spawns the player and terrain. Start
 * restores the bombs, shockwaves, health and score carried over, then places the backgrounds and
 * missile launchers. Each Update spawns ground enemies on per-type timers until their budgets run
 * out, spawns sky enemies and a power-up once, drives the shockwave, and reacts to the public
 * game-over and ad flags. When no ENEMY-tagged object remains and the ground budgets are spent,
 * changeLevel fades out, saves progress and reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every value that must survive to the next level goes through PlayerPrefs keys, because each
/// level change reloads this scene and recreates this component.
/// </summary>
public class Init : MonoBehaviour
{
    public GameObject[] terrains;
    public GameObject[] players;
    public GameObject[] enemies;
    public GameObject[] bgrounds;
    public GameObject[] skyEnemies;
    public GameObject[] powerUps;

    public VirtualJoystick joystick;

    public GameObject pausePanel;
    public GameObject adPanel;
    public GameObject gameOverPanel;
    public GameObject shockWave;
    public GameObject launcherWarning;
    public GameObject joyconfig;
    public GameObject bombconfig;
    public GameObject shockconfig;

    public Text level;
    public Text bombCountButton;
    public Text shockWaveCountButton;

    /// <summary>
    /// Seconds between spawns of each ground enemy type, counted from the moment its counter drops
    /// below zero.
    /// </summary>
    readonly float jeepDelay = 5f;
    readonly float vehicleDelay = 5f;
    readonly float tank1Delay = 10f;
    readonly float tank2Delay = 10f;

    /// <summary>
    /// Seconds changeLevel waits after starting the fade-out before it saves and reloads.
    /// </summary>
    float fadeCounter = 1.5f;

    //UI
    public int scoreCount;

    GameObject Player;

    //levels
    public bool gameOverState;
    /// <summary>
    /// Set from outside; Update handles each flag once, clears it and opens the matching panel.
    /// </summary>
    public bool watchAdState;
    int activePlayer;
    int currentLevel;
    int enemyCount;
    int secsPassed;


    /// <summary>
    /// Indices into the enemies array, so the prefabs must be assigned in this order.
    /// </summary>
    const int JEEP = 0;
    const int VECHILE = 1;
    const int TANK1 = 2;
    const int TANK2 = 3;
    const int LAUNCHER = 4;

    /// <summary>
    /// Remaining spawn budgets, set in Awake and decremented on each spawn; the level ends only
    /// when the jeep, vehicle and both tank budgets reach zero, and the launcher budget is not part
    /// of that check.
    /// </summary>
    int maxJeepCount;
    int maxVechileCount;
    int maxTank1Count;
    int maxTank2Count;
    int maxLauncherCount;

    /// <summary>
    /// These start at zero, so the first Update only pushes them negative and the first spawn of
    /// each type happens on the second frame.
    /// </summary>
    float jeepTimeCounter;
    float vehicleTimeCounter;
    float tank1TimeCounter;
    float tank2TimeCounter;

    bool fadeTrigger;

    //shockwave
    float shockwaveTimer;
    /// <summary>
    /// True from shockwave() until the shockwave's height scale passes 2.
    /// </summary>
    bool shockWaveInProgress;
    public int numberOfShockWaves;

    //bomb
    public int numberOfBombs;

    //health
    int health;

    //flags
    bool hasInitializedSkyEnemies;
    /// <summary>
    /// Guards that keep sky enemies and the power-up to at most one spawn per scene load.
    /// </summary>
    bool hasInitializedPowerUps;

    //Score Constants
    const int SCORE_TILL_3 = 44;
    const int SCORE_TILL_7 = 254;
    const int SCORE_TILL_11 = 448;

    void Awake()
    {
        // GetInt returns 0 for a missing key, so sound stays on unless the flag was stored as 1.
        int isDisabled = PlayerPrefs.GetInt("soundDisabled");
        if(isDisabled == 1)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
        

        //fade in
        gameObject.GetComponent<FadeManager>().Fade(false, 0.5f);

        activePlayer = PlayerPrefs.GetInt("currentPlane");
        enemyCount = 0;
        scoreCount = 0;
        currentLevel = PlayerPrefs.GetInt("currentLevel");

        // Raises the stored highest level reached when the current level is above it.
        int maxValue = PlayerPrefs.GetInt("maxLevel");
        if(maxValue < currentLevel)
        {
            PlayerPrefs.SetInt("maxLevel", currentLevel);
        }
        
        gameOverState = false;
        watchAdState = false;

        level.text = "LEVEL " + currentLevel;

        // Lerp clamps its factor to 0..1 and the cast truncates: level 1 gives 2.6 → 2 jeeps,
        // level 5 gives 5, and level 10 and above give 8.
        maxJeepCount = (int)Mathf.Lerp(2, 8, currentLevel / 10.0f);
        maxVechileCount = (int)Mathf.Lerp(1, 8, currentLevel / 10.0f);

        // Vehicles appear only on levels 1 to 4; level 4 gives 1 + 7·0.4 = 3.8 → 3.
        if (currentLevel > 4)
        {
            maxVechileCount = 0;
        }

        // Tanks and launchers start at levels 2, 3 and 4 and ramp over 20, 20 and 16 levels; level
        // 12 gives 2 + 6·0.5 = 5 of tank1 and 3.5 → 3 launchers, and level 13 gives 4.5 → 4 of
        // tank2.
        if (currentLevel >= 2)
        {
            maxTank1Count = (int)Mathf.Lerp(2, 8, (currentLevel - 2) / 20.0f);
        }
        else
        {
            maxTank1Count = 0;
        }
        if (currentLevel >= 3)
        {
            maxTank2Count = (int)Mathf.Lerp(1, 8, (currentLevel - 3) / 20.0f);
        }
        else
        {
            maxTank2Count = 0;
        }
        if (currentLevel >= 4)
        {
            maxLauncherCount = (int)Mathf.Lerp(1, 6, (currentLevel - 4) / 16.0f);
        }
        else
        {
            maxLauncherCount = 0;
        }

        // The stored plane index must be a valid index into players.
        Player = Instantiate(players[activePlayer], new Vector3(0, 4.5f, 0), Quaternion.identity);

        // Terrain changes every three levels: 1–2 → 0, 3–5 → 1, 6–8 → 2, 9–11 → 3, and 12 and
        // above → 4.
        int terrainPart = 0;
        if(currentLevel < 3)
        {
            terrainPart = 0;
        }
        else if (currentLevel < 6)
        {
            terrainPart = 1;
        }
        else if (currentLevel < 9)
        {
            terrainPart = 2;
        }
        else if (currentLevel < 12)
        {
            terrainPart = 3;
        }
        else
        {
            terrainPart = 4;
        }

        float yOffset = -0.6f;
        // The last terrain is placed lower than the others.
        if(terrainPart == 4)
        {
            yOffset = -1.5f;
        }


        Instantiate(terrains[terrainPart], new Vector3(0, yOffset, -3), Quaternion.identity);

        //config
        int hasConfigured = PlayerPrefs.GetInt("HasConfigured");
        // Moves the joystick, bomb and shockwave controls to positions saved as integers, but only
        // once a layout has been stored.
        if(hasConfigured == 1)
        {
            Vector2 joyPos = new Vector2(PlayerPrefs.GetInt("jx"), PlayerPrefs.GetInt("jy"));
            joyconfig.GetComponent<RectTransform>().anchoredPosition = joyPos;

            Vector2 bombPos = new Vector2(PlayerPrefs.GetInt("bx"), PlayerPrefs.GetInt("by"));
            bombconfig.GetComponent<RectTransform>().anchoredPosition = bombPos;

            Vector2 shockPos = new Vector2(PlayerPrefs.GetInt("sx"), PlayerPrefs.GetInt("sy"));
            shockconfig.GetComponent<RectTransform>().anchoredPosition = shockPos;
        }


        // Counts how many times levels 4, 8 and 12 are loaded, reloads included; LevelSelector
        // unlocks each one as a starting level once its count reaches 3.
        if (currentLevel == 4)
        {
            int val = PlayerPrefs.GetInt("l4");
            val++;
            PlayerPrefs.SetInt("l4", val);
        }
        if (currentLevel == 8)
        {
            int val = PlayerPrefs.GetInt("l8");
            val++;
            PlayerPrefs.SetInt("l8", val);
        }
        if (currentLevel == 12)
        {
            int val = PlayerPrefs.GetInt("l12");
            val++;
            PlayerPrefs.SetInt("l12", val);
        }


    }

    // Use this for initialization
    void Start()
    {

        //shockwave
        float xresolution = Camera.main.orthographicSize * 2f;
        // Sizes the shockwave collider to the whole camera view: orthographicSize·2 is the view
        // height, and multiplying by aspect gives the width, so the vector is (width, height).
        float yresolution = xresolution * Camera.main.aspect;
        shockWave.GetComponent<BoxCollider2D>().size = new Vector2(yresolution, xresolution);
        
        //ads
        if(currentLevel == 1 || PlayerPrefs.GetInt("isFirstLevel") == 1)
        {
            AdManager.Instance.loadAd();
            PlayerPrefs.SetInt("bombCount", Player.GetComponent<playerShooting>().maxBombs);
            PlayerPrefs.SetInt("shockWaveCount", Player.GetComponent<playerShooting>().numberOfShockWaves);
            PlayerPrefs.SetInt("health", Player.GetComponent<CollisionHandler>().heath);
            if(currentLevel == 4)
            {
                PlayerPrefs.SetInt("scoreCount", SCORE_TILL_3);
            }else if(currentLevel == 8)
            {
                PlayerPrefs.SetInt("scoreCount", SCORE_TILL_7);
            }
            else if (currentLevel == 12)
            {
                PlayerPrefs.SetInt("scoreCount", SCORE_TILL_11);
            }
            else if(currentLevel == 1)
            {
                PlayerPrefs.SetInt("scoreCount", 0);
            }
            // Clearing the flag makes the next reload, a level change, keep the carried-over
            // values.
            PlayerPrefs.SetInt("isFirstLevel", 0);
        }

        // Always read back from PlayerPrefs, so fresh runs and continued levels load through the
        // same keys.
        scoreCount = PlayerPrefs.GetInt("scoreCount");
        numberOfShockWaves = PlayerPrefs.GetInt("shockWaveCount");  //shock waves
        numberOfBombs = PlayerPrefs.GetInt("bombCount");  // bombs
        health = PlayerPrefs.GetInt("health");  //health
        Player.GetComponent<CollisionHandler>().heath = health;


        bombCountButton.text = numberOfBombs.ToString();
        shockWaveCountButton.text = numberOfShockWaves.ToString();

        // Three background layers at z 1.3, 1.5 and 2.0, each made to follow the player through
        // its Mover.
        GameObject bground1 =
            Instantiate(bgrounds[0], new Vector3(0f, 1f, 1.5f - 0.2f), Quaternion.identity);

        GameObject bground2 =
            Instantiate(bgrounds[1], new Vector3(0f, 1f, 1.5f), Quaternion.identity);

        GameObject bground3 =
            Instantiate(bgrounds[2], new Vector3(0f, 1f, 1.5f + 0.5f), Quaternion.identity);

        bground1.GetComponent<Mover>().target = Player;
        bground2.GetComponent<Mover>().target = Player;
        bground3.GetComponent<Mover>().target = Player;

        //movement
        Player.GetComponent<Movement>().joystick = joystick;

        //camera
        Camera.main.GetComponent<Mover>().target = Player;


        //Launcher
        initializeLAUNCHER(currentLevel);
    }

    // Update is called once per frame
    void Update()
    {
        // Each spawner runs every frame and decides from its own counter and budget whether to
        // spawn.
        initializeJEEP(currentLevel);
        initializeVEHICLE(currentLevel);
        initialiazeTANK1(currentLevel);
        initialiazeTANK2(currentLevel);
        initialiazeSkyEnemies(currentLevel);
        initializePowerUps(currentLevel);

        updateShockWave();
        updateBombCount();

        // Mirrors the player's current health so changeLevel can store it.
        health = Player.GetComponent<CollisionHandler>().heath;

        // Seconds left of the 300-second ad cooldown since the time stored under timeAtAd; an ad
        // shown 120 s ago gives 300 − 120 = 180. Unscaled time keeps counting while paused,
        // clamping keeps the value in 0..300, and the text is refreshed only while the cooldown
        // runs.
        secsPassed = (int)(Time.unscaledTime - PlayerPrefs.GetFloat("timeAtAd"));
        secsPassed = 300 - secsPassed;

        secsPassed = Mathf.Clamp(secsPassed, 0, 300);
        if (secsPassed < 300)
        {
            GameObject sec = adPanel.transform.GetChild(4).gameObject;
            sec.GetComponent<Text>().text = "YOU CAN VIEW AD AFTER " + secsPassed + " SECS";
        }
        
        // Escape pauses; pauseGame ignores the call when time is already stopped.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pauseGame();
        }

        
        if (gameOverState)
        {
            gameOverState = false;
            gameEndState();
        }
        if (watchAdState)
        {
            watchAdState = false;
            adState();
        }

        // Counts the live objects tagged ENEMY on every frame.
        enemyCount = GameObject.FindGameObjectsWithTag("ENEMY").Length;


        // Launchers are not part of this test. changeLevel runs on every frame this holds and
        // finishes once its fade timer runs out.
        if (enemyCount == 0 && maxJeepCount == 0 && maxTank1Count == 0
           && maxTank2Count == 0 && maxVechileCount == 0)
        {
            changeLevel();
               
        }

    }

    /// <summary>
    /// Spawns one jeep when the counter is negative and budget remains, then restarts the 5-second
    /// delay. An even random number sets s = -1, so the jeep appears at x = 19 flipped; otherwise
    /// it appears at x = -19 unflipped. Speed ramps with level: level 10 gives Lerp(1, 4, 0.5) =
    /// 2.5.
    /// </summary>
    void initializeJEEP(int level)
    {
        if (jeepTimeCounter < 0 && maxJeepCount > 0)
        {
            int s = 1;
            if (Random.Range(0, 100) % 2 == 0)
            {
                s = -1;
            }
            GameObject j = Instantiate(enemies[JEEP],
                                       new Vector3(s * -19f, -1f, 0),
                                       Quaternion.identity);
            j.GetComponent<pathMover>().speed = Mathf.Lerp(1, 4, level / 20f);
            j.transform.localScale = new Vector3(s, 1, 1);


            jeepTimeCounter = jeepDelay;
            maxJeepCount--;

        }
        jeepTimeCounter -= Time.deltaTime;
    }

    /// <summary>
    /// Same pattern as the jeep, with its own delay and budget, but no speed is set.
    /// </summary>
    void initializeVEHICLE(int level)
    {
        if (vehicleTimeCounter < 0 && maxVechileCount > 0)
        {
            int s = 1;
            if (Random.Range(0, 100) % 2 == 1)
            {
                s = -1;
            }

            GameObject v =
            Instantiate(enemies[VECHILE],
                            new Vector3(s * -19f, -1f, 0),
                            Quaternion.identity);
            v.transform.localScale = new Vector3(s, 1, 1);

            vehicleTimeCounter = vehicleDelay;
            maxVechileCount--;
        }
        vehicleTimeCounter -= Time.deltaTime;
    }

    void initializeLAUNCHER(int level)
    {
        // cameraWidth is orthographicSize times aspect, which is half the visible width.
        float aspect = (float)Screen.width / Screen.height;
        float cameraWidth = Camera.main.orthographicSize * aspect;

        // Candidate x positions start at a random point within the rightmost half-view of the
        // −18..18 span and step left by a quarter of the view width until they pass −18.
        float rightX =  Random.Range(18 - cameraWidth, 18);

        List<float> rayPositions = new List<float>();

        float startX = rightX;

        // For orthographicSize 5 on a 16:9 screen, cameraWidth ≈ 8.9 and the step ≈ 4.45; starting
        // at 15, this yields 8 candidates from 15 down to about −16.15.
        while (startX > -18)
        {
            rayPositions.Add(startX);
            startX -= cameraWidth / 2;
        }
        int count = rayPositions.Count;
        // Removes random candidates until maxLauncherCount remain. If there are already that many
        // or fewer, all are kept, and below level 4 every one is removed. The values are distinct,
        // so Remove drops exactly the chosen entry.
        for (int i = 0; i < count - maxLauncherCount; ++i)
        {
            int r = Random.Range(0, rayPositions.Count);
            rayPositions.Remove(rayPositions[r]);
        }

        for (int j = 0; j < rayPositions.Count; j++)
        {
            Vector3 pos = new Vector3(rayPositions[j], 0, 0);
            int terrainLayer = LayerMask.NameToLayer("terrain");
            // Casts 10 units down from y = 0 against the terrain layer only; the launcher is
            // placed 0.6 above the hit point.
            RaycastHit2D hit = Physics2D.Raycast(pos, new Vector3(0, -1, 0), 10, 1 << terrainLayer);

            Vector3 spawnPoint = new Vector3(rayPositions[j], hit.point.y + 0.6f, 0);

            // Missiles per launcher ramp with level: level 10 gives Lerp(1, 4, 0.5) = 2.5 → 2.
            int missileCount = (int)Mathf.Lerp(1, 4, currentLevel / 20.0f);

            GameObject launcher = Instantiate(enemies[LAUNCHER], spawnPoint, Quaternion.identity);

            launcher.GetComponent<MissileLauncher>().numMissiles = missileCount;
            launcher.GetComponent<MissileLauncher>().player = Player;
        }

    }

    /// <summary>
    /// Same spawn pattern as the jeep, on a 10-second delay with a fixed speed of 1.3; the ray
    /// length grows from 7 to 15 by level 20, giving 11 at level 10.
    /// </summary>
    void initialiazeTANK1(int level)
    {
        if (tank1TimeCounter < 0 && maxTank1Count > 0)
        {

            int s = 1;
            if (Random.Range(0, 100) % 2 == 1)
            {
                s = -1;
            }
            GameObject t1 =
            Instantiate(enemies[TANK1],
                            new Vector3(s * -19f, -1f, 0),
                            Quaternion.identity);
            t1.transform.localScale =
                        new Vector3(s, 1, 1);

            t1.GetComponent<tankBulletLauncher>().rayLength = Mathf.Lerp(7, 15, level / 20f);
            t1.GetComponent<tankBulletLauncher>().player = Player;
            t1.GetComponent<pathMover>().speed = 1.3f;

            tank1TimeCounter = tank1Delay;
            maxTank1Count--;

        }
        tank1TimeCounter -= Time.deltaTime;
    }
    /// <summary>
    /// Like tank1, but the cannon is found on a child object and its range truncates from Lerp(5,
    /// 10, level/20), so level 10 gives 7.5 → 7.
    /// </summary>
    void initialiazeTANK2(int level)
    {
        if (tank2TimeCounter < 0 && maxTank2Count > 0)
        {
            int s = 1;
            if (Random.Range(0, 100) % 2 == 0)
            {
                s = -1;
            }

            GameObject t2 =
                Instantiate(enemies[TANK2],
                                new Vector3(s * -19f, -1f, 0),
                                Quaternion.identity);

            t2.transform.localScale = new Vector3(s, 1, 1);

            t2.GetComponent<pathMover>().speed = 1.5f;
            t2.GetComponentInChildren<CannonFire>().player = Player;
            t2.GetComponentInChildren<CannonFire>().range = (int)Mathf.Lerp(5, 10, level / 20f);

            tank2TimeCounter = tank2Delay;
            maxTank2Count--;

        }
        tank2TimeCounter -= Time.deltaTime;
    }
    /// <summary>
    /// Its body runs only on the first Update of a level, then sets the flag whatever the level.
    /// Level 3 gets one helicopter, level 6 a helicopter and two jets, odd levels from 9 up a
    /// helicopter and three jets, and other levels none. With s = 1 they spawn at negative x
    /// unflipped; with s = −1 at positive x flipped.
    /// </summary>
    void initialiazeSkyEnemies(int level)
    {
        if (hasInitializedSkyEnemies)
        {
            return;
        }

        int s = Random.Range(0, 100);
        if (s % 2 == 0)
        {
            s = -1;
        }
        else
        {
            s = 1;
        }

        if (level == 3)
        {
            GameObject helicop = Instantiate(skyEnemies[0],
                                         new Vector3(-25 * s, 4f, 0),
                                         Quaternion.identity);
            helicop.transform.localScale =
                       new Vector3(s, 1, 1);
        }

        if (level == 6)
        {
            GameObject helicop = Instantiate(skyEnemies[0],
                                         new Vector3(-25 * s, 4f, 0),
                                         Quaternion.identity);
            helicop.transform.localScale =
                       new Vector3(s, 1, 1);

            GameObject jet1 = Instantiate(skyEnemies[1],
                                         new Vector3(-28 * s, 5f, 0),
                                         Quaternion.identity);
            jet1.transform.localScale =
                       new Vector3(s, 1, 1);

            GameObject jet2 = Instantiate(skyEnemies[1],
                                         new Vector3(-28 * s, 3f, 0),
                                         Quaternion.identity);
            jet2.transform.localScale =
                       new Vector3(s, 1, 1);
        }
        if (level >= 9 && level % 2 == 1)
        {

            GameObject helicop = Instantiate(skyEnemies[0],
                                         new Vector3(-25 * s, 4f, 0),
                                         Quaternion.identity);
            helicop.transform.localScale =
                       new Vector3(s, 1, 1);

            GameObject jet1 = Instantiate(skyEnemies[1],
                                          new Vector3(-28 * s, 5f, 0),
                                          Quaternion.identity);
            jet1.transform.localScale =
                       new Vector3(s, 1, 1);

            GameObject jet2 = Instantiate(skyEnemies[1],
                                         new Vector3(-28 * s, 3f, 0),
                                         Quaternion.identity);
            jet2.transform.localScale =
                       new Vector3(s, 1, 1);

            GameObject jet3 = Instantiate(skyEnemies[1],
                                        new Vector3(-31 * s, 4f, 0),
                                        Quaternion.identity);
            jet3.transform.localScale =
                       new Vector3(s, 1, 1);
        }
        hasInitializedSkyEnemies = true;
    }

    /// <summary>
    /// Drops a power-up once, on the first frame the remaining jeep budget equals 3, onto the
    /// terrain below the player's x clamped to −19..19. Levels whose budget never equals 3, such as
    /// level 1 with 2 jeeps, get none. Even levels below 9 get powerUps[0]; otherwise multiples of
    /// 3, such as 9 and 12, get powerUps[1], and level 10 gets nothing.
    /// </summary>
    void initializePowerUps(int level)
    {
        float playerX = Player.transform.position.x;

        playerX = Mathf.Clamp(playerX, -19, 19);

        if (maxJeepCount == 3 && !hasInitializedPowerUps)
        {
            int terrainLayer = LayerMask.NameToLayer("terrain");
            RaycastHit2D spawnHit =
                    Physics2D.Raycast(new Vector3(playerX, 0, 0),
                               new Vector3(0, -1, 0),
                               10, (1 << terrainLayer)
                           );

            float spawnY = spawnHit.point.y;
            if (level % 2 == 0 && level < 9)
            {
                Instantiate(powerUps[0],
                    new Vector3(playerX, spawnY, 0),
                    Quaternion.identity);
            }
            else if (level % 3 == 0)
            {
                Instantiate(powerUps[1],
                    new Vector3(playerX, spawnY, 0),
                    Quaternion.identity);
            }

            hasInitializedPowerUps = true;
        }
    }
    public void dropBomb()
    {
        Player.GetComponent<playerShooting>().DropBomb();
    }

    /// <summary>
    /// Starts a shockwave only when the 2-second timer has run out and at least one is left;
    /// updateShockWave animates it.
    /// </summary>
    public void shockwave()
    {
        if (shockwaveTimer <= 0 && numberOfShockWaves > 0)
        {
            shockWaveInProgress = true;
            shockwaveTimer = 2;
            numberOfShockWaves--;

        }
    }
    void updateBombCount()
    {
        bombCountButton.text = numberOfBombs.ToString();
        // Pushed to the player on every frame, so the player's bomb limit follows numberOfBombs.
        Player.GetComponent<playerShooting>().maxBombs = numberOfBombs;
    }
    void updateShockWave()
    {
        shockWaveCountButton.text = numberOfShockWaves.ToString();

        // Particles play during the first 1.5 s of the 2-second timer.
        if (shockwaveTimer > 0.5f)
        {
            Player.GetComponentInChildren<ParticleSystem>().Play();
        }
        else
        {
            Player.GetComponentInChildren<ParticleSystem>().Stop();
        }

        // The shockwave object follows the player whether or not a wave is active.
        shockWave.transform.position = Player.transform.position;

        if (shockWaveInProgress)
        {
            // Height grows 2 units per second, and width 1 per second until the width passes 1.
            // Starting from 0.01, the height passes 2 after about 1 s, which ends the wave and
            // resets the scale.
            float sizeDeltaX = Time.deltaTime;
            float sizeDeltaY = 2 * Time.deltaTime;

            if (shockWave.transform.localScale.x > 1)
            {
                sizeDeltaX = 0;
            }

            shockWave.transform.localScale +=
                new Vector3(sizeDeltaX, sizeDeltaY, 0);
        }
        else
        {
            shockWave.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        }

        if (shockWave.transform.localScale.y > 2)
        {
            shockWaveInProgress = false;
        }

        // The timer keeps running below zero; shockwave() only checks for <= 0.
        shockwaveTimer -= Time.deltaTime;

    }

    /// <summary>
    /// Returns early if time is already stopped, which also covers the open ad and game-over
    /// panels.
    /// </summary>
    public void pauseGame()
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        GetComponent<AudioSource>().Play();

        Time.timeScale = 0f;
        pausePanel.SetActive(true);
    }

    public void play()
    {
        GetComponent<AudioSource>().Play();

        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }

    /// <summary>
    /// Restarts the run from its starting level and sets isFirstLevel so Start reseeds bombs,
    /// shockwaves, health and score.
    /// </summary>
    public void restart()
    {
        GetComponent<AudioSource>().Play();

        Time.timeScale = 1;
        pausePanel.SetActive(false);
        adPanel.SetActive(false);
        PlayerPrefs.SetInt("currentLevel", PlayerPrefs.GetInt("startingLevel"));
        PlayerPrefs.SetInt("isFirstLevel", 1);

        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Loads build index 1 and resets the current level to 1.
    /// </summary>
    public void returnToMenu()
    {
        GetComponent<AudioSource>().Play();

        Time.timeScale = 1;
        pausePanel.SetActive(false);
        adPanel.SetActive(false);
        PlayerPrefs.SetInt("currentLevel", 1);

        Application.LoadLevel(1);
    }

    /// <summary>
    /// Stops time and fills the ad panel, whose children 5 and 6 must be the high-score and score
    /// texts. The stored high score is raised to the current score when that is higher.
    /// </summary>
    void adState()
    {
        Time.timeScale = 0f;
        adPanel.SetActive(true);

        GameObject highScore = adPanel.transform.GetChild(5).gameObject;
        GameObject score = adPanel.transform.GetChild(6).gameObject;

        int hscore = PlayerPrefs.GetInt("highScore");
        if (scoreCount > hscore)
        {
            hscore = scoreCount;
        }
        score.GetComponent<Text>().text = scoreCount.ToString();
        highScore.GetComponent<Text>().text = hscore.ToString();
        PlayerPrefs.SetInt("highScore", hscore);

    }
    /// <summary>
    /// Same as adState for the game-over panel, where child 3 is the score and child 4 the high
    /// score.
    /// </summary>
    void gameEndState()
    {
        Time.timeScale = 0f;
        gameOverPanel.SetActive(true);

        GameObject score = gameOverPanel.transform.GetChild(3).gameObject;
        GameObject highScore = gameOverPanel.transform.GetChild(4).gameObject;

        int hscore = PlayerPrefs.GetInt("highScore");
        if (scoreCount > hscore)
        {
            hscore = scoreCount;
        }
        score.GetComponent<Text>().text = scoreCount.ToString();
        highScore.GetComponent<Text>().text = hscore.ToString();
        PlayerPrefs.SetInt("highScore", hscore);

    }
    /// <summary>
    /// Shows an ad only if more than 300 s of unscaled time have passed since timeAtAd; otherwise
    /// it reveals the countdown text that Update keeps refreshing.
    /// </summary>
    public void watchAd()
    {
        float diff = Time.unscaledTime - PlayerPrefs.GetFloat("timeAtAd");
        if(diff > 300)
        {
            AdManager.Instance.showAd();
        }
        else
        {
            GameObject notification = adPanel.transform.GetChild(4).gameObject;
            notification.SetActive(true);
        }
        
    }
    /// <summary>
    /// Called on every frame while the level is complete. It blocks player collisions and starts
    /// the 1.5 s fade once through fadeTrigger. After fadeCounter runs out, it saves the next level
    /// number and the carried values, then reloads the scene.
    /// </summary>
    void changeLevel()
    {
        Player.GetComponent<CollisionHandler>().avoidCollision = true;
        if(!fadeTrigger)
            gameObject.GetComponent<FadeManager>().Fade(true, 1.5f);
        fadeTrigger = true;

        if (fadeCounter < 0)
        {
            PlayerPrefs.SetInt("currentLevel", currentLevel + 1);
            PlayerPrefs.SetInt("bombCount", numberOfBombs);
            PlayerPrefs.SetInt("shockWaveCount", numberOfShockWaves);
            PlayerPrefs.SetInt("health", health);
            PlayerPrefs.SetInt("scoreCount", scoreCount);

            Application.LoadLevel(Application.loadedLevel);
            
        }
        fadeCounter -= Time.deltaTime;

    }

}

/*
 * The game's three scenes, built in code from the engine stand-in's objects as the engine would
 * load them from its scene files: 0 splash, 1 menu, 2 "scene1" (the game). Art is a blank
 * placeholder: a Sprite with a name. Each scene names its objects so that a player's commands can
 * reach them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// Name to object for the scene last built; filled only by Obj, so Child, Prefab, Rect, Ui and
    /// Label objects are all in it.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    /// <summary>
    /// The order of these calls fixes the scene indexes that Load and Application.loadedLevel use.
    /// </summary>
    static Scenes()
    {
        Engine.AddScene("splash", Splash);
        Engine.AddScene("menu", Menu);
        Engine.AddScene("scene1", Game);
    }

    public static void Load(int index) => Engine.Load(index);

    /// <summary>
    /// An unknown name throws KeyNotFoundException, which Host.Run reports as a line it can't read.
    /// </summary>
    public static GameObject Named(string name) => named[name];

    static void Splash()
    {
        // Clearing first keeps names from the scene that was left from reaching objects the engine
        // has already removed.
        named.Clear();
        Obj("camera", typeof(Camera)).tag = "MainCamera";
        Obj("splash", typeof(SpriteRenderer), typeof(spashScript)).GetComponent<SpriteRenderer>().sprite = Art("splash");
    }

    static void Menu()
    {
        named.Clear();
        Obj("camera", typeof(Camera)).tag = "MainCamera";
        Obj("eventSystem", typeof(EventSystem));

        gamemodeHandler modes = Obj("modes", typeof(gamemodeHandler)).GetComponent<gamemodeHandler>();
        // Each tick is made as a child of its mode's button, so it is placed relative to that
        // button; only the normal tick starts visible.
        modes.normal = Ui("normal", 440, 600, 200, 80);
        modes.fast = Ui("fast", 840, 600, 200, 80);
        Ui("normalTick", 0, 0, 40, 40, modes.normal);
        Ui("fastTick", 0, 0, 40, 40, modes.fast).SetActive(false);

        LevelSelector levels = Obj("levels", typeof(LevelSelector)).GetComponent<LevelSelector>();
        levels.levelname = Label("levelName", 640, 400);
        // Label returns the Text, so .gameObject gives the object that LevelSelector shows and
        // hides.
        levels.notification = Label("levelLocked", 640, 320, "REACH THIS LEVEL 3 TIMES TO UNLOCK IT").gameObject;
        levels.notification.SetActive(false);
        levels.nextButton = Ui("nextLevel", 800, 400, 80, 80);
        levels.prevButton = Ui("previousLevel", 480, 400, 80, 80);
        levels.playButton = Ui("play", 640, 220, 200, 100);
        Ui("planesButton", 200, 100, 200, 80);
        Ui("layoutButton", 1080, 100, 200, 80);

        // A zero-sized holder for the plane picker; its children are placed relative to it, and it
        // starts hidden along with all of them.
        GameObject planes = Ui("planes", 0, 0, 0, 0, null, typeof(Manager), typeof(AudioSource));
        Manager manager = planes.GetComponent<Manager>();
        manager.target = Ui("plane", 640, 400, 400, 200, planes).GetComponent<Image>();
        manager.targetLevelText = Ui("planeLevelText", 640, 250, 400, 60, planes).GetComponent<Image>();
        // Four plane sprites named plane0 to plane3, so the same index picks the same plane as the
        // game scene's prefabs.
        manager.planes = Enumerable.Range(0, 4).Select(i => Art("plane" + i)).ToArray();
        manager.levelText = new[] { Art("reachLevel5"), Art("reachLevel10"), Art("reachLevel15") };
        manager.nextBuuton = Ui("nextPlane", 1000, 400, 80, 80, planes);
        manager.prevButton = Ui("previousPlane", 280, 400, 80, 80, planes);
        manager.backButton = Ui("back", 640, 100, 200, 80, planes);
        planes.SetActive(false);

        GameObject layout = Ui("layout", 0, 0, 0, 0, null, typeof(UIdragging));
        UIdragging dragging = layout.GetComponent<UIdragging>();
        // The layout panel's own transform is handed in as the canvas for the dragged buttons.
        dragging.canvastransform = layout.transform;
        dragging.joystick = Ui("layoutJoystick", 200, 200, 300, 300, layout);
        dragging.bombDrop = Ui("layoutBomb", 1100, 150, 150, 150, layout);
        dragging.shockwave = Ui("layoutShockWave", 1100, 350, 150, 150, layout);
        foreach (GameObject g in new[] { dragging.joystick, dragging.bombDrop, dragging.shockwave })
        {
            // The three layout buttons get one shared tag, and Host.Show prints it after their
            // names.
            g.tag = "draggable";
        }
        Ui("done", 640, 650, 200, 80, layout);
        layout.SetActive(false);
    }

    static void Game()
    {
        named.Clear();
        // The three layers go to the prefabs below; ignoring collisions within a layer keeps bombs
        // and the plane from hitting each other, and keeps enemy shots from hitting enemies.
        int terrain = LayerMask.NameToLayer("terrain"), player = LayerMask.NameToLayer("PlayerStuff"), enemy = LayerMask.NameToLayer("enemy");
        Physics2D.IgnoreLayerCollision(player, player);
        Physics2D.IgnoreLayerCollision(enemy, enemy);

        GameObject prefabs = Obj("prefabs");
        // Templates sit under this inactive parent, so none of their scripts run. Instantiate
        // copies one with no parent and copies its own active flag (true), so the copy comes
        // alive.
        prefabs.SetActive(false);
        // A zero-width box means Prefab adds no collider, so an explosion hits nothing.
        GameObject explosion = Prefab(prefabs, "explosion", 0, new Vector2(0, 0), typeof(SpriteRenderer));
        GameObject bomb = Prefab(prefabs, "bomb", player, new Vector2(0.3f, 0.3f), typeof(Drop), typeof(Rigidbody2D));
        GameObject bullet = Prefab(prefabs, "bullet", enemy, new Vector2(0.2f, 0.2f), typeof(Rigidbody2D));
        GameObject shell = Prefab(prefabs, "shell", enemy, new Vector2(0.3f, 0.3f), typeof(Rigidbody2D));
        // Bullets and shells are given gravity 0, so they fly straight at the velocity their
        // launcher sets.
        bullet.GetComponent<Rigidbody2D>().gravityScale = shell.GetComponent<Rigidbody2D>().gravityScale = 0;

        GameObject missile = Prefab(prefabs, "missile", enemy, new Vector2(0.2f, 0.5f), typeof(Homing), typeof(Rigidbody2D));
        missile.GetComponent<Rigidbody2D>().gravityScale = 0;
        missile.GetComponent<Homing>().expsmall = explosion;
        Child(missile, "flame", typeof(ParticleSystem));
        Child(missile, "smoke", typeof(ParticleSystem));

        // Each plane gets more from its index: plane2, for example, has maxBombs 5, 3 shock waves
        // and heath 5.
        GameObject[] planes = Enumerable.Range(0, 4).Select(i =>
        {
            GameObject p = Prefab(prefabs, "plane" + i, player, new Vector2(1, 0.5f),
                                  typeof(Rigidbody2D), typeof(Movement), typeof(playerShooting), typeof(CollisionHandler));
            p.tag = "PLAYER";
            p.GetComponent<Rigidbody2D>().gravityScale = 0;
            playerShooting shooting = p.GetComponent<playerShooting>();
            shooting.bombPrefab = bomb;
            shooting.maxBombs = 3 + i;
            shooting.numberOfShockWaves = 1 + i;
            p.GetComponent<CollisionHandler>().heath = 3 + i;
            // Each of the four planes has a child named shockWaveGlow, so Named("shockWaveGlow")
            // returns plane3's.
            Child(p, "shockWaveGlow", typeof(ParticleSystem));
            return p;
        }).ToArray();

        GameObject[] terrains = Enumerable.Range(0, 5).Select(i =>
        {
            // Five terrain pieces, each with a 40 by 1 box; each is handed the explosion prefab
            // through its terrainCollision.
            GameObject t = Prefab(prefabs, "terrain" + i, terrain, new Vector2(40, 1), typeof(terrainCollision));
            t.GetComponent<terrainCollision>().explosionPrefab = explosion;
            return t;
        }).ToArray();

        // The two numbers are the hit points and the pathMover speed: the jeep gets 1 and 0, the
        // vehicle 2 and 1.2.
        GameObject jeep = Ground(prefabs, "jeep", enemy, explosion, 1, 0);
        GameObject vehicle = Ground(prefabs, "vehicle", enemy, explosion, 2, 1.2f);
        GameObject tank1 = Ground(prefabs, "tank1", enemy, explosion, 3, 0, typeof(tankBulletLauncher), typeof(LineRenderer), typeof(AudioSource));
        tank1.GetComponent<tankBulletLauncher>().bulletPrefab = bullet;
        tank1.GetComponent<tankBulletLauncher>().bulletSpeed = 6;
        GameObject tank2 = Ground(prefabs, "tank2", enemy, explosion, 4, 0);
        CannonFire cannon = Child(tank2, "cannon", typeof(CannonFire), typeof(AudioSource)).GetComponent<CannonFire>();
        // The cannon sits 0.3 above the tank2 prefab's origin; as a child it moves with the tank,
        // and its clone keeps that offset.
        cannon.transform.localPosition = new Vector3(0, 0.3f, 0);
        cannon.shellPrefab = shell;
        cannon.shellSpeed = 5;
        GameObject launcher = Prefab(prefabs, "launcher", enemy, new Vector2(1.2f, 1.2f), typeof(MissileLauncher), typeof(AudioSource));
        launcher.tag = "ENEMY";
        launcher.GetComponent<MissileLauncher>().missilePrefab = missile;
        launcher.GetComponent<MissileLauncher>().expBig = explosion;

        GameObject[] backgrounds = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject b = Prefab(prefabs, "background" + i, 0, new Vector2(0, 0), typeof(Mover));
            // Background factors are 1.5, 2.5 and 3.5, against 1 for the camera below.
            b.GetComponent<Mover>().factor = 1.5f + i;
            return b;
        }).ToArray();

        GameObject[] skyEnemies = { Sky(prefabs, "helicopter", enemy, explosion, 2), Sky(prefabs, "jet", enemy, explosion, 4) };
        // Only the helicopter gets a rotor child; the jet has none.
        Child(skyEnemies[0], "rotor", typeof(Rotation)).GetComponent<Rotation>().axis = new Vector3(0, 1, 0);

        GameObject[] powerUps = { Prefab(prefabs, "bombPowerUp", 0, new Vector2(0.6f, 0.6f), typeof(PowerUpCollider)),
                                  Prefab(prefabs, "shockWavePowerUp", 0, new Vector2(0.6f, 0.6f), typeof(PowerUpCollider)) };
        powerUps[1].GetComponent<PowerUpCollider>().isShockwavePowerUp = true;

        GameObject camera = Obj("camera", typeof(Camera), typeof(Mover));
        camera.tag = "MainCamera";
        camera.GetComponent<Mover>().factor = 1;
        Obj("eventSystem", typeof(EventSystem));
        Obj("bird", typeof(birdMovement), typeof(SpriteRenderer)).transform.position = new Vector3(6, 3, 1);

        // The MASTER tag is how CollisionHandler and AdManager find this object and its Init.
        GameObject master = Obj("master", typeof(Init), typeof(FadeManager), typeof(AudioSource));
        master.tag = "MASTER";
        Init init = master.GetComponent<Init>();
        init.terrains = terrains;
        init.players = planes;
        init.enemies = new[] { jeep, vehicle, tank1, tank2, launcher };
        init.bgrounds = backgrounds;
        init.skyEnemies = skyEnemies;
        init.powerUps = powerUps;

        GameObject fade = Ui("fade", 640, 360, 1280, 720);
        // The full-screen fade image is given raycastTarget false, like no other UI object here.
        fade.GetComponent<Image>().raycastTarget = false;
        master.GetComponent<FadeManager>().fadeImage = fade.GetComponent<Image>();

        init.joyconfig = Ui("joystick", 350, 50, 300, 300, null, typeof(VirtualJoystick));
        ((RectTransform)init.joyconfig.transform).pivot = new Vector2(1, 0);
        init.joystick = init.joyconfig.GetComponent<VirtualJoystick>();
        Ui("knob", 0, 0, 100, 100, init.joyconfig);
        init.bombconfig = Ui("bombButton", 1100, 150, 150, 150);
        init.shockconfig = Ui("shockWaveButton", 1100, 350, 150, 150);
        // The count labels are children at (0, 0), so each sits on its button.
        init.bombCountButton = Label("bombCount", 0, 0, "", init.bombconfig);
        init.shockWaveCountButton = Label("shockWaveCount", 0, 0, "", init.shockconfig);
        init.level = Label("level", 640, 690);
        init.launcherWarning = Label("launcherWarning", 640, 600, "MISSILES INCOMING").gameObject;
        init.launcherWarning.SetActive(false);

        init.pausePanel = Ui("pausePanel", 640, 360, 600, 400);
        init.pausePanel.SetActive(false);

        init.adPanel = Ui("adPanel", 640, 360, 600, 400);
        Ui("adTitle", 0, 150, 400, 60, init.adPanel);
        Ui("watchAdButton", 0, 50, 300, 80, init.adPanel);
        Ui("adRestartButton", -150, -100, 200, 80, init.adPanel);
        Ui("adMenuButton", 150, -100, 200, 80, init.adPanel);
        // The ad notice is built inside the ad panel but hidden on its own, so opening the panel
        // alone leaves it hidden.
        Label("adNotice", 0, -30, "", init.adPanel).gameObject.SetActive(false);
        Label("adHighScore", 150, 100, "", init.adPanel);
        Label("adScore", -150, 100, "", init.adPanel);
        init.adPanel.SetActive(false);

        init.gameOverPanel = Ui("gameOverPanel", 640, 360, 600, 400);
        Ui("gameOverTitle", 0, 150, 400, 60, init.gameOverPanel);
        Ui("gameOverRestartButton", -150, -100, 200, 80, init.gameOverPanel);
        Ui("gameOverMenuButton", 150, -100, 200, 80, init.gameOverPanel);
        Label("gameOverScore", -150, 50, "", init.gameOverPanel);
        Label("gameOverHighScore", 150, 50, "", init.gameOverPanel);
        init.gameOverPanel.SetActive(false);

        init.shockWave = Obj("shockWave", typeof(BoxCollider2D), typeof(Rigidbody2D));
        init.shockWave.layer = player;
        // The shock wave is given a scale of 0.01.
        init.shockWave.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        init.shockWave.GetComponent<Rigidbody2D>().gravityScale = 0;
    }

    /// <summary>
    /// The single place where objects are made here, so each one is registered by name; an existing
    /// name is overwritten.
    /// </summary>
    static GameObject Obj(string name, params Type[] types) => named[name] = new GameObject(name, types);

    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        GameObject g = Obj(name, types);
        g.transform.parent = parent.transform;
        return g;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    // A prefab kept under the inactive parent: a box of that size on that layer, and a sprite.
    static GameObject Prefab(GameObject prefabs, string name, int layer, Vector2 box, params Type[] types)
    {
        // Every prefab gets a SpriteRenderer after the given components, and a sprite carrying its
        // own name.
        GameObject g = Child(prefabs, name, types.Append(typeof(SpriteRenderer)).ToArray());
        g.layer = layer;
        g.GetComponent<SpriteRenderer>().sprite = Art(name);
        // A box width of 0 or less means no collider.
        if (box.x > 0)
        {
            g.AddComponent<BoxCollider2D>().size = box;
        }
        return g;
    }

    static GameObject Ground(GameObject prefabs, string name, int layer, GameObject explosion, int points, float speed, params Type[] types)
    {
        GameObject g = Prefab(prefabs, name, layer, new Vector2(1, 0.6f), types.Prepend(typeof(pathMover)).Prepend(typeof(enemyTankCollision)).ToArray());
        g.tag = "ENEMY";
        g.GetComponent<pathMover>().speed = speed;
        g.GetComponent<pathMover>().offsetY = 0.3f;
        g.GetComponent<enemyTankCollision>().hitPoints = points;
        g.GetComponent<enemyTankCollision>().expBig = explosion;
        return g;
    }

    static GameObject Sky(GameObject prefabs, string name, int layer, GameObject explosion, float speed)
    {
        // Sky enemies have a wider box, 1.2 by 0.6, no pathMover and no ENEMY tag, and are given
        // gravity 0.
        GameObject g = Prefab(prefabs, name, layer, new Vector2(1.2f, 0.6f), typeof(skyEnemyMover), typeof(skyEnemyCollision), typeof(Rigidbody2D));
        g.GetComponent<Rigidbody2D>().gravityScale = 0;
        g.GetComponent<skyEnemyMover>().speed = speed;
        g.GetComponent<skyEnemyCollision>().expBig = explosion;
        return g;
    }

    // A UI object at x, y in screen pixels (relative to its parent), w by h.
    static GameObject Rect(string name, float x, float y, float w, float h, GameObject parent, params Type[] types)
    {
        // Putting RectTransform among the types makes the GameObject constructor give the object a
        // RectTransform, so the casts below hold.
        GameObject g = Obj(name, types.Prepend(typeof(RectTransform)).ToArray());
        // With no parent the object is top level, and x, y are screen pixels; with one they are
        // relative to it.
        g.transform.parent = parent?.transform;
        ((RectTransform)g.transform).anchoredPosition = new Vector2(x, y);
        ((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
        return g;
    }

    /// <summary>
    /// Every Ui object gets an Image in front of any other types, which is what the fade and plane
    /// code above read back with GetComponent&lt;Image&gt;.
    /// </summary>
    static GameObject Ui(string name, float x, float y, float w, float h, GameObject parent = null, params Type[] types) =>
        Rect(name, x, y, w, h, parent, types.Prepend(typeof(Image)).ToArray());

    static Text Label(string name, float x, float y, string text = "", GameObject parent = null)
    {
        // Every label is 400 by 60, whatever its text.
        Text label = Rect(name, x, y, 400, 60, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }
}

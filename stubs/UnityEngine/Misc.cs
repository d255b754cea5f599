/*
 * Stand-in for the game engine's services (not the engine): time, input set by the host for a
 * frame, screen, camera, level loading, PlayerPrefs kept in memory, and plain data components
 * (sprites, lines, particles, sound) that nothing renders or plays.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 1 / 60f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    // The host sets the state of the coming frame: the finger held or just lifted, where it is,
    // and a key pressed; the lift and the key last one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld, mouseUp;
        public static KeyCode? keyDown;

        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonUp(int button) => mouseUp;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loaded;
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevel(string name) => Engine.pending = Engine.SceneIndex(name);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // There is no sound here: a played source only counts its plays.
    public class AudioSource : Component
    {
        public int plays;

        public void Play() => plays++;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

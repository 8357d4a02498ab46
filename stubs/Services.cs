// Stand-in for the Unity engine's services and built-in components, with only what the scripts
// call: time, input, log, saved preferences, scene loading (recorded and written out; no scene is
// built or unloaded), the camera, sound, a simple rigidbody, UI groups, and the legacy GUI and WWW.
// Nothing is drawn or played: a sound only records that it plays.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        // For the host: the key is down during the next frame.
        public static void PressKey(KeyCode key) => down.Add(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public static string loadedLevelName = "";
        // For the host: every scene load in order, the page opened last, and whether Quit was called.
        public static readonly List<string> loads = new List<string>();
        public static string openedURL;
        public static bool quit;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;

        public static void LoadLevel(string name) => Load(name, false);
        public static void LoadLevelAsync(string name) => Load(name, false);
        public static void LoadLevelAdditiveAsync(string name) => Load(name, true);
        static void Load(string name, bool additive)
        {
            Debug.Log((additive ? "scene loaded additively: " : "scene loaded: ") + name);
            loads.Add(name);
            if (!additive) loadedLevelName = name;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("open " + url);
            openedURL = url;
        }

        public static void Quit()
        {
            Debug.Log("quit");
            quit = true;
        }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    // Nothing is drawn and nobody clicks.
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) => false;
    }

    // Only a file:// address is read (there is no network); a coroutine that yields it goes on at the
    // next frame.
    public class WWW
    {
        public string error;
        public byte[] bytes;

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW();
            try
            {
                if (!url.StartsWith("file://")) throw new IOException("no network here: " + url);
                www.bytes = File.ReadAllBytes(url.Substring("file://".Length));
            }
            catch (Exception e)
            {
                www.error = e.Message;
            }
            return www;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute { }

    // No tags here: the main camera is the first active one.
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Forces change the velocity (mass 1 by default), and each fixed step moves the body by it;
    // there is no gravity, rotation or contact.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
        void FixedUpdate() => transform.position = transform.position + velocity * Time.deltaTime;
    }

    // Contacts are not computed: the host sends OnTriggerEnter with SendMessage.
    public class Collider : Component { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    public class Sprite : Object { }
}

// Stand-in for the Unity engine (not the engine): the other members the scripts in src/ call.
// No art is drawn and no animation is rebuilt: Animator and Animation keep what was played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Escape
    }

    public static class Input
    {
        public static bool anyKey => Engine.keys.Count > 0;

        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime => Engine.step;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Kept in memory for one run of the host.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";

        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    // Orthographic, looking along z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 16f / 9;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }
    }

    // A box of the given size around the object's position.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 0);
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collision2D
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        public List<string> played { get; } = new List<string>();

        public void Play(string stateName) => played.Add(stateName);
    }

    public class Animation : Behaviour
    {
        public int plays { get; private set; }

        public void Play() => plays++;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }
}

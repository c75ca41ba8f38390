// Plain stand-in of the Unity engine's services: Time, Input, Screen, Camera, Physics2D,
// PlayerPrefs (a text file), Resources and Debug, with only the members the game and the host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static bool down;
        static bool up;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        /// <summary>
        /// What the mouse does in the next frame, in pixels from the bottom left.
        /// </summary>
        internal static void SetMouse(bool press, bool release, Vector3 position)
        {
            down = press;
            up = release;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    /// <summary>
    /// An orthographic camera that shows orthographicSize world units above and below its centre.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main { get; private set; }

        void Awake()
        {
            if (main == null)
            {
                main = this;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2f / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
        }
    }

    /// <summary>
    /// A box of the given size around its object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                Collider2D box = go.GetComponent<Collider2D>();
                Vector3 centre = go.transform.position;
                if (box != null && box.enabled && go.activeInHierarchy
                    && Math.Abs(point.x - centre.x) <= box.size.x / 2f && Math.Abs(point.y - centre.y) <= box.size.y / 2f)
                {
                    found.Add(box);
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Kept in a plain text file, one "key TAB i:value" or "key TAB s:value" a line, read at first use
    /// and written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = "playerprefs.txt";
        static Dictionary<string, string> values;

        internal static void UseFile(string file)
        {
            path = file;
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return int.Parse(Get(key, "i:0")); }

        public static string GetString(string key) { return Get(key, "s:"); }

        public static void SetInt(string key, int value) { Set(key, "i:" + value); }

        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        static string Get(string key, string missing)
        {
            string value;
            return (Values.TryGetValue(key, out value) && value[0] == missing[0] ? value : missing).Substring(2);
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            assets.TryGetValue(path, out asset);
            return asset as T;
        }

        /// <summary>
        /// Registers an asset under a path; a GameObject leaves the scene and becomes a prefab.
        /// </summary>
        internal static void Add(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject prefab)
            {
                Engine.Remove(prefab, false);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace?.Split('\n')[0]);
        }
    }
}

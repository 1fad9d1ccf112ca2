// A stand-in for the Unity engine, not the engine: the frame loop that sends the scripts their
// messages, scene loading, PlayerPrefs kept in a file, and the log. The host builds each scene through
// sceneBuilder and runs frames with Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Each frame lasts one fixed step of game time.</summary>
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<string> sceneBuilder;
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static GameObject mHovered;
        static int mFrameCount;

        /// <summary>Drops every object of the current scene and has the host build the named one.</summary>
        public static void Load(string sceneName)
        {
            objects.Clear();
            invokes.Clear();
            Physics.Reset();
            mHovered = null;
            Application.loadedLevelName = sceneName;
            sceneBuilder(sceneName);
        }

        public static void Frame()
        {
            Time.deltaTime = step;
            Time.time = ++mFrameCount * step;
            Each(null);
            Each("FixedUpdate");
            Physics.Step();
            Pointer();
            Each("Update");
            // An Invoke falls due in the frame nearest its time, whatever the float rounding.
            Predicate<(MonoBehaviour, string, float time)> isDue = i => i.time < Time.time + step / 2;
            var due = invokes.FindAll(isDue);
            invokes.RemoveAll(isDue);
            foreach (var (behaviour, method, _) in due) Call(behaviour, method);
            Each("OnGUI");
            Input.EndFrame();
            if (Application.nextLevel != null)
            {
                string next = Application.nextLevel;
                Application.nextLevel = null;
                Load(next);
            }
        }

        /// <summary>Sends message to every enabled script of an active object, calling its Start first the first time.</summary>
        static void Each(string message)
        {
            foreach (var gameObject in objects.ToArray())
                foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
                    if (behaviour.enabled && gameObject.activeInHierarchy)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            Call(behaviour, "Start");
                        }
                        if (message != null) Call(behaviour, message);
                    }
        }

        /// <summary>OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUp for the nearest collider under the pointer.</summary>
        static void Pointer()
        {
            var camera = Camera.main;
            GameObject over = null;
            if (camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) over = hit.collider.gameObject;
            if (over != mHovered)
            {
                if (mHovered != null) Send(mHovered, "OnMouseExit");
                if (over != null) Send(over, "OnMouseEnter");
                mHovered = over;
            }
            if (over == null) return;
            Send(over, "OnMouseOver");
            if (Input.GetMouseButtonUp(0)) Send(over, "OnMouseUp");
        }

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var behaviour in target.GetComponents<MonoBehaviour>())
                if (behaviour.enabled && target.activeInHierarchy) Call(behaviour, message, args);
        }

        /// <summary>
        /// Calls a script's method by name, whatever its visibility, the most derived declaration winning.
        /// An exception is logged and the frame goes on, as in the engine.
        /// </summary>
        internal static bool Call(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (var type = key.Item1; method == null && typeof(MonoBehaviour).IsAssignableFrom(type); type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method == null) return false;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
            return true;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;
        internal static string nextLevel;

        /// <summary>The scene is swapped when the frame ends.</summary>
        public static void LoadLevel(string name) => nextLevel = name;
    }

    /// <summary>Integer keys kept in a text file of key=value lines, read the first time a key is asked for.</summary>
    public static class PlayerPrefs
    {
        static string mPath = "PlayerPrefs.txt";
        static Dictionary<string, int> mKeys;

        /// <summary>The file; setting it reads the keys afresh from the new one.</summary>
        public static string path { get => mPath; set { mPath = value; mKeys = null; } }

        static Dictionary<string, int> Keys
        {
            get
            {
                if (mKeys == null)
                {
                    mKeys = new Dictionary<string, int>();
                    if (File.Exists(mPath))
                        foreach (var line in File.ReadAllLines(mPath))
                        {
                            int at = line.LastIndexOf('=');
                            mKeys[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                        }
                }
                return mKeys;
            }
        }

        public static bool HasKey(string key) => Keys.ContainsKey(key);
        public static int GetInt(string key) => Keys.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Keys[key] = value;
        public static void Save() => File.WriteAllLines(mPath, Keys.Select(k => k.Key + "=" + k.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

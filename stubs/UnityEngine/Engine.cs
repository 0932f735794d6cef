// A plain stand-in for the Unity engine, not the engine itself: the frame loop, scene loading and
// the log, which the host drives; and Application, Time, Screen and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: it hands in the build list, the scene builder and a log
    /// writer, loads the first scene with Application.LoadLevel and steps the frames.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static string[] buildList = new string[0];
        public static Action<string> sceneBuilder;
        public static TextWriter log;

        static bool loading, stepping;
        static int pendingLevel = -1;
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Ends every object and puts the engine's state back as it starts.</summary>
        public static void Reset()
        {
            objects.Clear();
            pendingAwake.Clear();
            destroyQueue.Clear();
            pendingLevel = -1;
            loading = stepping = false;
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
            PlayerPrefs.values.Clear();
            Input.Clear();
            GUI.draws.Clear();
            Physics2D.Reset();
        }

        /// <summary>
        /// One frame of Time.deltaTime: Awake and Start where due, FixedUpdate, the physics step,
        /// Update, LateUpdate and OnGUI; then destroyed objects leave and a requested scene loads.
        /// </summary>
        public static void Step()
        {
            stepping = true;
            foreach (MonoBehaviour b in Live())
            {
                Wake(b);
                if (!b.started && b.enabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Each("FixedUpdate");
            Physics2D.Simulate();
            Each("Update");
            Each("LateUpdate");
            GUI.draws.Clear();
            // OnGUI runs once per frame here, unlike Unity, which can call it several times a
            // frame, once for each GUI event.
            Each("OnGUI");
            stepping = false;

            foreach (Object o in destroyQueue.ToArray()) Remove(o);
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.enabled && !b.destroyed) live.Add(b);
                }
            }
            return live;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
            }
        }

        internal static void Added(Component c)
        {
            if (loading) pendingAwake.Add(c);
            else Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (c.awoken || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            if (c is MonoBehaviour) Call(c, "Awake");
        }

        /// <summary>
        /// Calls a method of any access by name, with the argument when one is given; a script's
        /// exception is written to the log and the frame goes on, as in Unity.
        /// </summary>
        internal static void Call(Component target, string name, object argument = null)
        {
            if (target.destroyed) return;
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1) method = m;
                    }
                }
                methods[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Log("exception in " + type.Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) destroyQueue.Add(obj);
        }

        /// <summary>
        /// Removing an object or component calls no OnDisable or OnDestroy, unlike Unity, which
        /// sends these to each MonoBehaviour as it is destroyed or its scene unloads.
        /// </summary>
        static void Remove(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)o;
            if (go.destroyed) return;
            foreach (GameObject child in objects.ToArray())
            {
                if (child.transform.parent != null && ReferenceEquals(child.transform.parent.gameObject, go)) Remove(child);
            }
            go.destroyed = true;
            foreach (Component part in go.components) part.destroyed = true;
            objects.Remove(go);
        }

        internal static void RequestLoad(int index)
        {
            if (stepping) pendingLevel = index;
            else Load(index);
        }

        /// <summary>The current scene's objects end, then the builder builds the scene and its objects wake.</summary>
        static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray()) Remove(go);
            destroyQueue.Clear();
            Physics2D.Reset(false);
            Application.loadedLevel = index;
            Application.loadedLevelName = buildList[index];
            Log("scene loaded: " + buildList[index] + " (" + index + ")");
            loading = true;
            try
            {
                if (sceneBuilder != null) sceneBuilder(buildList[index]);
            }
            finally
            {
                loading = false;
            }
            foreach (Component c in pendingAwake.ToArray()) Wake(c);
            pendingAwake.Clear();
        }

        internal static void Log(string line)
        {
            if (log != null) log.WriteLine(line);
        }
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName = "";
        /// <summary>
        /// The platform is a field the host sets, unlike Unity, where Application.platform reports
        /// the device actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.buildList.Length)
            {
                Engine.Log("scene " + index + " is not in the build list; nothing loads");
                return;
            }
            Engine.RequestLoad(index);
        }

        public static void LoadLevel(string name)
        {
            int index = Array.IndexOf(Engine.buildList, name);
            if (index < 0)
            {
                Engine.Log("scene '" + name + "' is not in the build list; nothing loads");
                return;
            }
            Engine.RequestLoad(index);
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed at 0.02 seconds in this stub, unlike Unity, where deltaTime is
        /// the measured length of the last frame. So a Lerp with fadeSpeed 1.5 moves 3% of the way
        /// each frame here, whatever the host's real speed.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 800 by 480 and can be set by the host, unlike Unity, where
        /// Screen.width and Screen.height report the real window and cannot be assigned.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    /// <summary>Kept in memory; a missing key, or one of another type, reads 0 or "".</summary>
    public static class PlayerPrefs
    {
        public static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }

        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void SetFloat(string key, float value) { values[key] = value; }

        public static void SetString(string key, string value) { values[key] = value; }
    }
}

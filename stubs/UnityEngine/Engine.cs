// Stand-in for the game engine (UnityEngine, version-4 API), not the engine: the frame loop, level loading,
// messages and the static services (Time, Application, Input, Screen, Resources, GUI, Debug, Random).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's own part, which the start drives; scripts don't call it.</summary>
    public static class Engine
    {
        /// <summary>The build settings: level names by index, and the start's code that builds a level.</summary>
        public static string[] levels = new string[0];
        public static Action<int> build;
        public static bool quit;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
        internal static readonly List<(Object o, float at)> doomed = new List<(Object, float)>();
        static readonly List<(MonoBehaviour b, IEnumerator e, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int next = -1;
        static bool building;

        /// <summary>One frame: one fixed step of 0.02 s times Time.timeScale.</summary>
        public static void Frame()
        {
            Awaken();
            // Every frame runs exactly one FixedUpdate and one physics step of 0.02 s scaled by
            // timeScale, and deltaTime is that step; in Unity FixedUpdate runs zero or more times
            // per frame, and deltaTime is the real frame time.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
                Physics2D.Step();
            }
            Call("Update");
            foreach (var r in routines.ToArray())
                if (!r.b) routines.Remove(r);
                else if (Time.time >= r.at) { routines.Remove(r); Resume(r.b, r.e); }
            Call("LateUpdate");
            GUI.drawn.Clear();
            Call("OnGUI");
            Predicate<(Object o, float at)> due = d => d.at <= Time.time;
            while (doomed.Exists(due))
            {
                var now = doomed.FindAll(due);
                doomed.RemoveAll(due);
                now.ForEach(d => Kill(d.o));
            }
            Input.down.Clear();
            GUILayout.clicked = null;
            if (next >= 0) Load(next);
        }

        /// <summary>Destroys every scene object, then the start builds the level and its objects wake.</summary>
        public static void Load(int level)
        {
            foreach (var g in objects.ToArray()) Kill(g);
            next = -1;
            Application.loadedLevel = level;
            building = true;
            build(level);
            building = false;
            Console.WriteLine("Loaded level " + level + ": " + levels[level]);
            Awaken();
        }

        internal static Object Clone(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var g = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            g.transform.localPosition = source.transform.position;
            g.transform.localScale = source.transform.localScale;
            g.transform.rotation = source.transform.rotation;
            // Only the object's own components are copied, shallowly and without its children, and
            // its world position becomes the clone's local one; Unity's Instantiate copies the
            // whole hierarchy and points references inside it at the copies.
            foreach (var c in source.comps.Skip(1))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = g;
                g.comps.Add(copy);
                if (copy is MonoBehaviour b)
                {
                    b.started = false;
                    waking.Add(b);
                }
            }
            Awaken();
            return original is GameObject ? g : g.comps[source.comps.IndexOf((Component)original)];
        }

        static void Kill(Object o)
        {
            if (!o) return;
            o.dead = true;
            if (o is GameObject g)
            {
                objects.Remove(g);
                foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
                foreach (var c in g.comps)
                {
                    Send(c, "OnDestroy");
                    c.dead = true;
                }
            }
            else
            {
                var c = (Component)o;
                c.gameObject.comps.Remove(c);
                Send(c, "OnDestroy");
            }
        }

        /// <summary>Every component of type T in the scene, as it stands now.</summary>
        internal static T[] Scene<T>() => objects.SelectMany(g => g.comps).OfType<T>().ToArray();

        static void Awaken()
        {
            if (building) return;
            var list = waking.ToArray();
            waking.Clear();
            foreach (var b in list)
                if (b && objects.Contains(b.gameObject)) Send(b, "Awake");
        }

        static void Call(string message)
        {
            foreach (var b in Scene<MonoBehaviour>())
                if (b)
                {
                    if (!b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                    Send(b, message);
                }
        }

        internal static void Send(GameObject g, string message, object argument)
        {
            foreach (var c in g.comps.ToArray()) Send(c, message, argument);
        }

        /// <summary>Calls a script's message, private or public; one that returns IEnumerator runs as a coroutine.</summary>
        static void Send(Component c, string message, object argument = null)
        {
            if (!(c is MonoBehaviour b)) return;
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument }) is IEnumerator e) Resume(b, e);
            }
            catch (TargetInvocationException x)
            {
                Console.WriteLine(x.InnerException);
            }
        }

        static void Resume(MonoBehaviour b, IEnumerator e)
        {
            // Any yielded value other than WaitForSeconds, null or not, waits one frame here;
            // Unity waits for other yield instructions, such as a nested coroutine.
            if (e.MoveNext()) routines.Add((b, e, Time.time + ((e.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName => Engine.levels[loadedLevel];
        public static int levelCount => Engine.levels.Length;
        public static void LoadLevel(int index) => Engine.next = index;
        /// <summary>
        /// An unknown name gives index -1, which loads nothing and reports nothing; Unity logs an
        /// error.
        /// </summary>
        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.levels, name));

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.quit = true;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>Buttons, keys ("Escape") and mouse buttons ("mouse0"): down lasts one frame, held until removed.</summary>
        public static readonly HashSet<string> down = new HashSet<string>(), held = new HashSet<string>();

        /// <summary>
        /// The value comes back as set, with none of the smoothing over frames that Unity applies
        /// to keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetMouseButton(int button) => held.Contains("mouse" + button) || GetMouseButtonDown(button);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);
    }

    public static class Screen
    {
        public const int width = 800, height = 600;
        public static bool showCursor = true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The start stores an asset or prefab under its path; a prefab leaves the scene.</summary>
        public static T Add<T>(string path, T asset) where T : Object
        {
            if (asset is GameObject g) Engine.objects.Remove(g);
            assets[path] = asset;
            return asset;
        }

        /// <summary>
        /// Only assets added by the start are found, and they are held in memory; Unity reads them
        /// from the project's Resources folders.
        /// </summary>
        public static Object Load(string path) => assets.TryGetValue(path, out var o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static readonly List<string> drawn = new List<string>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add($"texture {image?.name} at {position.x} {position.y}");
    }

    public static class GUILayout
    {
        /// <summary>The caption of the button that is clicked in this frame.</summary>
        public static string clicked;

        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Label(string text) => GUI.drawn.Add("label " + text);

        public static bool Button(string text)
        {
            GUI.drawn.Add("button " + text);
            return text == clicked;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int seed { set => generator = new System.Random(value); }
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

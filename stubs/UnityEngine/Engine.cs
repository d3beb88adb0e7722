// Stand-in for the Unity engine, not the engine: the part that the engine does around the scripts
// (loading scenes and prefabs, running frames, the save folder) and the record that the device
// stand-ins (Android activity, vibration, sound output) keep of their calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Host hooks, not Unity API: the example host and the tests load scenes, run frames and read the
    /// device record through them. A frame lasts 1/50 s.
    /// </summary>
    public static class Engine
    {
        public const int FramesPerSecond = 50;
        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static readonly List<string> Calls = new List<string>();
        internal static bool loading;
        private static int frame;
        private static readonly List<(double due, Action act)> later = new List<(double, Action)>();

        private static double time => (double)frame / FramesPerSecond;

        /// <summary>Builds a scene with the life cycle held back, then wakes its active objects as the engine does on load.</summary>
        public static void Load(Action build)
        {
            loading = true;
            build();
            loading = false;
            foreach (GameObject root in Roots.ToList()) Activate(root);
        }

        /// <summary>Leaves the scene: every root object goes but those kept by DontDestroyOnLoad.</summary>
        public static void Unload() => Roots.RemoveAll(r => !r.kept);

        /// <summary>A new process: nothing of the last run stays.</summary>
        public static void Reset()
        {
            Roots.Clear();
            Calls.Clear();
            later.Clear();
            frame = 0;
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken) mb.Wake();
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        /// <summary>One frame: Start for scripts that have not started, Update for all, then what is due.</summary>
        public static void Step()
        {
            var live = new List<MonoBehaviour>();
            foreach (GameObject root in Roots.ToList()) Collect(root, live);
            foreach (MonoBehaviour mb in live)
                if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    mb.Call("Start");
                }
            foreach (MonoBehaviour mb in live)
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("Update");
            frame++;
            foreach (var due in later.Where(l => l.due <= time + 1e-6).ToList())
            {
                later.Remove(due);
                due.act();
            }
        }

        public static void Run(double seconds)
        {
            for (int i = 0; i < Math.Round(seconds * FramesPerSecond); i++) Step();
        }

        internal static void Later(double seconds, Action act) => later.Add((time + seconds, act));

        internal static void Record(string call)
        {
            Console.WriteLine("[device] " + call);
            Calls.Add(call);
        }

        private static void Collect(GameObject go, List<MonoBehaviour> live)
        {
            if (!go.activeSelf) return;
            live.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, live);
        }
    }

    public static class Application
    {
        /// <summary>The folder that PERSISTENT_DATA_PATH names, else the program's own folder.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? AppContext.BaseDirectory;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// Loads a prefab from Resources/PATH.json beside the program: an object tree of names,
    /// components by type name, and "fields" that wire a script's field to an object of the tree by
    /// its path from the prefab's root ("" for the root).
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            bool wasLoading = Engine.loading;
            Engine.loading = true;
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            var wires = new List<(GameObject, JsonElement)>();
            GameObject root = Build(doc.RootElement, null, wires);
            foreach ((GameObject go, JsonElement fields) in wires)
                foreach (JsonProperty field in fields.EnumerateObject())
                {
                    Transform target = root.transform;
                    foreach (string part in field.Value.GetString().Split('/', StringSplitOptions.RemoveEmptyEntries))
                        target = target.Find(part);
                    foreach (Component c in go.components)
                        if (c.GetType().GetField(field.Name) is System.Reflection.FieldInfo f)
                            f.SetValue(c, f.FieldType == typeof(GameObject) ? target.gameObject : target.gameObject.components.First(f.FieldType.IsInstanceOfType));
                }
            Engine.Roots.Remove(root);
            Engine.loading = wasLoading;
            return root;
        }

        private static GameObject Build(JsonElement e, Transform parent, List<(GameObject, JsonElement)> wires)
        {
            var go = new GameObject(e.GetProperty("name").GetString());
            go.transform.SetParent(parent);
            if (e.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                    go.AddComponent((Component)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(c.GetString())).First(t => t != null)));
            if (e.TryGetProperty("fields", out JsonElement fields)) wires.Add((go, fields));
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, wires);
            return go;
        }
    }
}

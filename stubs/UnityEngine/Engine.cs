// Stand-in for Unity's engine (UnityEngine): the host's side. A host registers its scene builders,
// loads a scene and steps frames; each frame sends the messages Unity would, in Unity's order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool building;
        static string levelToLoad;

        /// <summary>Builds a scene by name with the real scripts; set by the host.</summary>
        public static Action<string> SceneBuilder;
        public static string LoadedLevel { get; private set; }
        public static bool QuitRequested;
        public static IReadOnlyList<GameObject> Objects => scene;

        public static void Seed(int seed) => Random.random = new System.Random(seed);

        /// <summary>A GameObject outside the running scene, as a prefab asset is.</summary>
        public static GameObject Prefab(string name, Transform parent = null)
        {
            var go = new GameObject(name, false);
            go.transform.parent = parent;
            return go;
        }

        /// <summary>Exceptions the scripts threw; as in Unity, each is logged and the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void Log(Exception e, string where)
        {
            Errors.Add(e);
            Console.Error.WriteLine($"{where}: {e}");
        }

        internal static void Join(GameObject go) { go.inScene = true; scene.Add(go); }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);

        /// <summary>Replaces the running scene with the named one, built by SceneBuilder.</summary>
        public static void LoadLevel(string name)
        {
            foreach (var go in scene) go.destroyed = true;
            scene.Clear(); coroutines.Clear(); touching.Clear(); pendingDestroy.Clear();
            Time.timeSinceLevelLoad = 0;
            LoadedLevel = name;
            building = true;
            try { SceneBuilder(name); }
            finally { building = false; }
            foreach (var go in scene.ToList()) go.WakeIfActive();
        }

        internal static void RequestLevel(string name) => levelToLoad = name;

        public static void Click(float x, float y)
        {
            GUI.click = new Vector2(x, y);
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        }
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        /// <summary>Runs one frame: physics, Start, Update, coroutines, OnGUI, then pending destroys and loads.</summary>
        public static void Step()
        {
            // No FixedUpdate or LateUpdate is sent in this frame loop, unlike Unity.
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (var b in Live().Where(b => !b.started).ToList())
                if (Alive(b)) { b.started = true; b.Message("Start"); }
            Collisions();
            foreach (var b in Live().ToList())
                if (Alive(b) && b.started) b.Message("Update");
            foreach (var co in coroutines.ToList())
                if (!co.done && co.Ready && Alive(co.owner)) co.Step();
            coroutines.RemoveAll(co => co.done || !co.owner);
            GUI.BeginFrame();
            // OnGUI runs once a frame here; Unity calls it for each GUI event, often several times
            // a frame.
            foreach (var b in Live().Where(b => b.started && b.Has("OnGUI")).ToList())
                if (Alive(b)) b.Message("OnGUI");
            GUI.click = null;
            Input.pressed.Clear();
            foreach (var o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (levelToLoad != null) { var l = levelToLoad; levelToLoad = null; LoadLevel(l); }
        }

        static IEnumerable<MonoBehaviour> Live() =>
            scene.Where(g => g.awake && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

        static bool Alive(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>
        /// No OnDisable or OnDestroy is sent here, though Unity sends them to destroyed scripts.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.parent = null;
                foreach (var g in go.Tree().ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; scene.Remove(g); }
            }
            else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }

        /// <summary>
        /// Only OnCollisionEnter comes from here; Unity also sends OnCollisionStay and
        /// OnCollisionExit.
        /// </summary>
        static void Collisions()
        {
            var colliders = scene.Where(g => g.activeInHierarchy).Select(g => g.collider).Where(c => c && c.enabled)
                .Select(c => (c, bounds: c.bounds, moving: (bool)c.rigidbody)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders.Where(c => c.moving))
                foreach (var b in colliders)
                    if (a.c != b.c && !(b.moving && now.Contains((b.c, a.c))) && a.bounds.Intersects(b.bounds)) now.Add((a.c, b.c));
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Message("OnCollisionEnter", new Collision(b));
                foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Message("OnCollisionEnter", new Collision(a));
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}

// Stand-in for Unity's engine (UnityEngine): the object model. Only what the scripts call, plus
// what the host (example, tests) needs to build a scene; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.CloneTree(map, null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) c.CopyFieldsFrom((Component)pair.Key, map);
            foreach (var go in copy.Tree()) Engine.Join(go);
            foreach (var go in copy.Tree()) go.WakeIfActive();
            return original is GameObject ? copy : map[original];
        }

        public static void Destroy(Object obj) { if (obj) Engine.pendingDestroy.Add(obj); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g))
                .Where(o => type.IsInstanceOfType(o) && o).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }

        public override string ToString() => this is Component c ? $"{c.gameObject.name} ({GetType().Name})" : name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, inScene, awake;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool joinScene)
        {
            this.name = name;
            Add(new Transform());
            if (joinScene) { Engine.Join(this); if (!Engine.building) WakeIfActive(); }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity; activating only sends Awake to
        /// objects not yet woken.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && inScene && !Engine.building) foreach (var go in Tree()) go.WakeIfActive();
        }

        public Component AddComponent(string className) => AddComponent(Engine.FindType(className));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = Add((Component)Activator.CreateInstance(type));
            if (awake && activeInHierarchy) c.Message("Awake");
            return c;
        }
        internal Component Add(Component c) { c.gameObject = this; components.Add(c); return c; }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);
        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

        /// <summary>
        /// Only a whole name matches here; Unity also takes a hierarchy path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives an empty array here; Unity throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);

        internal void WakeIfActive()
        {
            if (awake || !inScene || !activeInHierarchy) return;
            awake = true;
            foreach (var c in components.ToList()) c.Message("Awake");
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(name, false) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyFrom(transform);
            copy.transform.parent = parent;
            foreach (var c in components.Skip(1)) map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in transform.children.ToList()) child.gameObject.CloneTree(map, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public Collider collider => gameObject.collider;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => gameObject.audio;
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            return messages[(type, message)] = m;
        }

        internal bool Has(string message) => FindMessage(GetType(), message) != null;

        internal void Message(string message, params object[] args)
        {
            var m = FindMessage(GetType(), message);
            if (m == null || !this) return;
            var parameters = m.GetParameters().Length == 0 ? null : args;
            try
            {
                var result = m.Invoke(this, parameters);
                if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Engine.Log(e.InnerException, GetType().Name + "." + message); }
        }

        // Copies the serialized (public) fields as Unity does; references into the original's hierarchy point
        // at their counterparts in the copy.
        internal void CopyFieldsFrom(Component original, Dictionary<Object, Object> map)
        {
            for (var t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField are skipped here, and Lists and
                    // serializable class values are shared with the original, while Unity copies
                    // both.
                    if (f.IsNotSerialized || !f.IsPublic) continue;
                    var value = f.GetValue(original);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                    else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var me)) copy.SetValue(me, i);
                        value = copy;
                    }
                    else if (value is Array plain) value = plain.Clone();
                    f.SetValue(this, value);
                }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) => Console.WriteLine(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        float waitUntil;
        object waiting;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Ready => waiting switch
        {
            WWW www => www.isDone,
            Coroutine co => co.done,
            _ => Time.time >= waitUntil,
        };

        internal void Step()
        {
            try { done = !routine.MoveNext(); }
            catch (Exception e) { Engine.Log(e, owner.GetType().Name + " coroutine"); done = true; }
            if (done) return;
            waiting = routine.Current;
            waitUntil = waiting is WaitForSeconds w ? Time.time + w.seconds : Time.time + Time.deltaTime / 2;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }

        public Transform parent
        {
            get => parentTransform;
            // World position and rotation are kept, but localScale is left as is; Unity's parent
            // setter also adjusts localScale to keep the world scale where it can.
            set
            {
                var p = position; var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }

        Vector3 ParentScale => parent == null ? Vector3.one : Vector3.Scale(parent.ParentScale, parent.localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(ParentScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                var s = ParentScale;
                var l = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }
    }
}

// Stand-in for the Unity engine: objects, components, transforms and the messages that drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a || !b) ? (!a && !b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && !this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object o) { if (o) Engine.toDestroy.Add(o); }
        public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            // Marks the object's root instead, while Unity accepts only root objects and warns for
            // any other.
            g.transform.root.gameObject.scene = "DontDestroyOnLoad";
        }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Clone(original, null);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component).transform;
            t.position = position;
            t.localRotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        /// <summary>
        /// Only components are searched, so a GameObject is never returned, unlike Unity, where
        /// FindObjectsOfType(typeof(GameObject)) lists the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type t) =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.All()).Where(t.IsInstanceOfType).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal Transform t;
        internal readonly List<Component> comps = new List<Component>();
        internal bool selfActive = true;
        internal string scene;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            scene = Engine.buildingScene ?? Engine.activeScene;
            t = new Transform { go = this };
            Engine.objects.Add(this);
        }

        public Transform transform => t;
        public GameObject gameObject => this;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => !destroyed && selfActive && (t.parent == null || t.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            bool was = activeInHierarchy;
            selfActive = value;
            Engine.ActivationChanged(this, was);
        }

        internal IEnumerable<Component> All() => new Component[] { t }.Concat(comps).ToList();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            if (c is Transform nt)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                nt.Take(t);
                t = nt;
                return nt;
            }
            comps.Add(c);
            if (Engine.loading == 0 && activeInHierarchy && c is MonoBehaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => All().FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree(includeInactive).SelectMany(g => g.All()).OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in t.children.ToList())
                foreach (GameObject g in c.gameObject.Tree(includeInactive)) yield return g;
        }

        /// <summary>
        /// Matches the whole name only, while Unity also accepts a path such as parent/child.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public void SendMessage(string method, object value = null)
        {
            // A missing receiver method is skipped silently, unlike Unity's default SendMessage,
            // which logs an error when no component has the method.
            foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToList()) Engine.Send(b, method, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.t;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string method, object value = null) => go.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour b) { if (value) { if (Engine.loading == 0 && go.activeInHierarchy) Engine.Wake(b); } else Engine.Sleep(b); }
            }
        }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        /// <summary>
        /// Only StartCoroutine is offered, while Unity's MonoBehaviour also has StopCoroutine and
        /// StopAllCoroutines.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal void Take(Transform old)
        {
            localPosition = old.localPosition; localScale = old.localScale; localRotation = old.localRotation;
            p = old.p;
            if (p != null) p.children[p.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform c in children) c.p = this;
        }

        public Transform parent { get => p; set => SetParent(value); }
        public Transform root => p == null ? this : p.root;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // Rotation is kept but not applied: a plain stand-in for the scene graph.
        public Vector3 lossyScale => p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
        public Vector3 position
        {
            get => p == null ? localPosition : p.position + Vector3.Scale(p.lossyScale, localPosition);
            set { Vector3 s = p == null ? Vector3.one : p.lossyScale; Vector3 d = p == null ? value : value - p.position; localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z); }
        }

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            bool was = go.activeInHierarchy;
            p?.children.Remove(this);
            p = parent;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                Vector3 s = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / s.x, scale.y / s.y, scale.z / s.z);
            }
            Engine.ActivationChanged(go, was);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>The host's side of the engine: frames, messages, coroutines, object lifetimes.</summary>
    public static class Engine
    {
        public static float FrameTime = 0.1f;
        internal static float time;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(float at, Action act)> timers = new List<(float, Action)>();
        internal static int loading;
        internal static string buildingScene, activeScene;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            // Unity calls the most-derived declaration, public or private.
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name, arg == null ? 0 : 1);
            if (m == null && arg != null) m = Method(b.GetType(), name, 0);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) StartCoroutine(b, e);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.on && !b.onEnabled && b.go.activeInHierarchy && !b.destroyed) { b.onEnabled = true; Send(b, "OnEnable"); }
        }

        internal static void Sleep(MonoBehaviour b)
        {
            if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
        }

        internal static void ActivationChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (now == was || (now && loading > 0)) return;
            foreach (MonoBehaviour b in g.Tree(true).Where(x => x.activeInHierarchy == now).SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToList())
                if (now) Wake(b); else Sleep(b);
        }

        internal static void WakeAll()
        {
            foreach (GameObject g in objects.ToList())
                foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && g.activeInHierarchy) Wake(b);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform c in g.t.children.ToList()) DestroyNow(c.gameObject);
                foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToList()) DestroyNow(b);
                g.t.p?.children.Remove(g.t);
                g.t.p = null;
                g.destroyed = g.t.destroyed = true;
                foreach (Component c in g.comps) c.destroyed = true;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) { Sleep(b); if (b.awoken) Send(b, "OnDestroy"); }
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            loading++;
            GameObject copy = Copy(src, map);
            loading--;
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Value is Component c && !(c is Transform)) Remap(kv.Key, c, map);
            if (parent != null) copy.t.SetParent(parent, false);
            if (loading == 0) ActivationChanged(copy, false);
            return (T)map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, selfActive = src.selfActive };
            if (src.t is RectTransform r) g.AddComponent<RectTransform>().sizeDelta = r.sizeDelta;
            g.t.localPosition = src.t.localPosition; g.t.localScale = src.t.localScale; g.t.localRotation = src.t.localRotation;
            map[src] = g; map[src.t] = g.t;
            foreach (Component c in src.comps) map[c] = g.AddComponent(c.GetType());
            foreach (Transform child in src.t.children) Copy(child.gameObject, map).t.SetParent(g.t, false);
            return g;
        }

        static void Remap(Object from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).on = fb.on;
            // Every field of the component is copied; references inside the copied hierarchy point at the copies.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every field is copied, private and non-serialized ones included, while
                    // Unity's Instantiate copies only serialized fields and leaves the rest at
                    // their defaults.
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        // Only generic lists of Unity objects get a new list; arrays and other
                        // collections stay shared with the original, while Unity gives the copy
                        // its own serialized arrays.
                        var l = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object item in list) l.Add(item is Object io && map.TryGetValue(io, out Object m) ? m : item);
                        v = l;
                    }
                    f.SetValue(to, v);
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception ex) { Debug.LogError(ex); c.done = true; return; }
            object y = c.routine.Current;
            c.wakeFrame = frame + 1;
            c.wakeAt = y is WaitForSeconds w ? time + w.seconds - 1e-4f : 0;
            c.waitFor = y as Coroutine ?? (y is IEnumerator e ? StartCoroutine(c.owner, e) : null);
        }

        internal static void After(float seconds, Action act) => timers.Add((time + seconds - 1e-4f, act));

        /// <summary>Runs one frame: queued scene loads, Start, Update, coroutines, timers, gizmos, destroys.</summary>
        public static void Frame()
        {
            frame++;
            time += FrameTime;
            SceneManagement.SceneManager.LoadQueued();
            List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live)
                if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Send(b, "Start"); }
            // No FixedUpdate or LateUpdate is ever sent, unlike Unity's player loop.
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !c.owner || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (frame >= c.wakeFrame && time >= c.wakeAt && (c.waitFor == null || c.waitFor.done)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach ((float at, Action act) t in timers.Where(t => t.at <= time).ToList()) { timers.Remove(t); t.act(); }
            if (Application.isEditor)
                foreach (MonoBehaviour b in live) if (b.isActiveAndEnabled) Send(b, "OnDrawGizmos");
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (float end = time + seconds - 1e-4f; time < end;) Frame();
        }

        /// <summary>Destroys every object and clears the engine's state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.t.p == null).ToList()) DestroyNow(g);
            objects.Clear(); toDestroy.Clear(); coroutines.Clear(); timers.Clear();
            time = 0; frame = 0; loading = 0; buildingScene = activeScene = null;
            SceneManagement.SceneManager.Clear();
            Input.EndFrame();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutine waitFor;
        internal int wakeFrame;
        internal float wakeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

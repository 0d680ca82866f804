// Stand-in for the Unity engine's objects and player loop (UnityEngine): not Unity, but a plain,
// small, deterministic host written from the game's calls, so that its scripts run here. A child's
// position follows its parent's; rotations are kept per object and not inherited.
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
        public virtual string name { get; set; }

        // False for null and for a destroyed object, as in the engine.
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Engine.building = true;
            var copy = Engine.Copy(original.transform, null).gameObject;
            Engine.building = false;
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf)
                Engine.Switch(copy.transform, true);
            return copy;
        }

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(component);
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Engine.Switch(transform, value);
        }

        // Active objects only.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awake, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                if (awake && gameObject.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool live => !destroyed && on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield now. Deactivating or destroying the object stops it; disabling
        // the script does not.
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive object and logs an error. This
            // stub starts and runs it regardless.
            var running = new Engine.Routine { owner = this, steps = routine };
            Engine.routines.Add(running);
            Engine.Step(running);
        }

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class Transform : Component
    {
        Vector3 local;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// localRotation is the same value as rotation here, unlike Unity, where it is relative to
        /// the parent.
        /// </summary>
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;

        public Vector3 position
        {
            // The local offset is added as is, with no parent rotation or scale, both of which
            // Unity applies.
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                position = world;
            if (was != gameObject.activeInHierarchy)
                Engine.Switch(this, !was);
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    /// <summary>
    /// Not an engine class: the host's side, for the example and the tests alone. It registers the
    /// scenes, starts, runs frames of 1/60 s, holds a key for some frames and resets everything.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public Behaviour owner;
            public IEnumerator steps;
            public double until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool building;
        internal static int frame, keyFrame, sceneToLoad = -1;
        internal static double time;
        internal static AsyncOperation loading;

        public static IEnumerable<Transform> Roots => objects.Where(g => g.transform.parent == null).Select(g => g.transform).ToList();

        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void Start() => Load(0);

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                Frame();
        }

        // The key goes down in the first frame and stays held for the rest.
        public static void HoldKey(KeyCode key, int frames = 1)
        {
            keys.Add(key);
            keyFrame = frame + 1;
            for (int i = 0; i < frames; i++)
                Frame();
            keys.Clear();
        }

        public static void Reset()
        {
            foreach (var root in Roots)
                DestroyNow(root.gameObject);
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            sceneToLoad = -1;
            loading = null;
            frame = 0;
            time = 0;
            Time.timeScale = 1;
            Random.Reset();
            PlayerPrefs.Clear();
        }

        static void Frame()
        {
            frame++;
            // Each frame lasts a fixed 1/60 s before scaling, unlike Unity, where deltaTime
            // follows real elapsed time.
            Time.deltaTime = Time.timeScale / 60;
            time += Time.deltaTime;
            foreach (var b in Behaviours())
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Triggers();
            foreach (var b in Behaviours())
                if (b.live && b.started)
                    Send(b, "Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && (r.until < 0 ? r.frame < frame : time >= r.until - 1e-6))
                    Step(r);
            foreach (var obj in doomed.ToList())
                DestroyNow(obj);
            doomed.Clear();
            if (loading != null)
            {
                // Progress rises by a fixed 0.3 per frame up to 0.9 and waits there for
                // allowSceneActivation. In Unity, progress follows the real load.
                loading.progress = Math.Min(loading.progress + 0.3f, 0.9f);
                if (loading.progress == 0.9f && loading.allowSceneActivation)
                {
                    loading.isDone = true;
                    sceneToLoad = loading.index;
                }
            }
            if (sceneToLoad >= 0)
                Load(sceneToLoad);
        }

        static List<Behaviour> Behaviours() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToList();

        // Every object not kept by DontDestroyOnLoad goes; Awake waits until the whole scene exists.
        static void Load(int buildIndex)
        {
            sceneToLoad = -1;
            loading = null;
            foreach (var root in Roots)
                if (!root.gameObject.kept)
                    DestroyNow(root.gameObject);
            int first = objects.Count;
            building = true;
            scenes[buildIndex]();
            building = false;
            foreach (var g in objects.Skip(first).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                    if (!b.awake)
                        Wake(b);
        }

        internal static void Wake(Component component)
        {
            if (building || !(component is Behaviour b) || b.destroyed || !b.gameObject.activeInHierarchy)
                return;
            if (!b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            if (b.live)
                Send(b, "OnEnable");
        }

        internal static void Switch(Transform t, bool on)
        {
            foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList())
                if (on)
                    Wake(b);
                else
                {
                    if (b.awake && b.enabled)
                        Send(b, "OnDisable");
                    routines.RemoveAll(r => r.owner == b);
                }
            foreach (var child in t.children.ToList())
                if (child.gameObject.activeSelf)
                    Switch(child, on);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is Component component)
            {
                // A component destroyed on its own hears neither OnDisable nor OnDestroy here, and
                // its coroutines keep running. Unity sends both messages and stops them.
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            var g = (GameObject)obj;
            if (g.activeInHierarchy)
                Switch(g.transform, false);
            g.transform.parent?.children.Remove(g.transform);
            Bury(g.transform);
        }

        static void Bury(Transform t)
        {
            foreach (var child in t.children.ToList())
                Bury(child);
            foreach (var c in t.gameObject.components)
            {
                if (c is Behaviour b && b.awake)
                    Send(b, "OnDestroy");
                c.destroyed = true;
            }
            t.gameObject.destroyed = true;
            objects.Remove(t.gameObject);
        }

        internal static Transform Copy(Transform original, Transform parent)
        {
            var g = new GameObject(original.name) { tag = original.tag };
            foreach (var c in original.gameObject.components.Skip(1))
            {
                // Fields are copied shallowly, so a cloned script still points at the original's
                // objects. Unity redirects references inside the copied hierarchy to the copies.
                var copy = c.CopyTo(g);
                if (copy is Behaviour b)
                    b.awake = b.started = false;
                g.components.Add(copy);
            }
            g.transform.SetParent(parent);
            g.transform.position = original.position;
            g.transform.rotation = original.rotation;
            foreach (var child in original.children)
                Copy(child, g.transform);
            if (!original.gameObject.activeSelf)
                g.SetActive(false);
            return g.transform;
        }

        internal static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.until = r.steps.Current is WaitForSeconds wait ? time + wait.seconds : -1;
            r.frame = frame;
        }

        internal static void Send(Behaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        // As in the engine, a script's exception is logged and the frame goes on.
        static void Report(Exception e) => Console.WriteLine("error: " + e);

        // Where an enabled collider on an active object overlaps a trigger, both objects' scripts
        // hear OnTriggerEnter once, and OnTriggerExit when the two part. A pair whose collider is
        // disabled, deactivated or destroyed is dropped without an exit.
        static void Triggers()
        {
            var all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            // Unity sends trigger messages only when one of the two objects has a Rigidbody. This
            // stub needs none and treats every collider as a box whatever its type.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Touches(all[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in now)
                if (!touching.Contains(pair))
                    Tell(pair, "OnTriggerEnter");
            foreach (var pair in touching)
                if (!now.Contains(pair))
                    Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            if (!pair.a.live || !pair.b.live)
                return;
            foreach (var script in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(script, message, pair.b);
            foreach (var script in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(script, message, pair.a);
        }
    }
}

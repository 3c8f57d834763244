// Stand-in for the Unity engine (UnityEngine): the world and its frame. Unity's player loop is not
// rebuilt; this keeps the objects of the loaded scenes, sends the messages the scripts answer to,
// runs coroutines and destroys, and gives the host (the example or a test) what it needs: register
// scenes and assets, step frames, press keys, tap UI objects, find objects and reset the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        private static readonly List<Behaviour> pendingStarts = new List<Behaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static bool building;
        private static int pendingScene = -1;
        private static AsyncOperation pendingOperation;
        internal static int activeScene = -1;
        internal static double time;

        /// <summary>Set by the host while a touch is over the UI.</summary>
        public static bool PointerOverUI;
        /// <summary>Exceptions the scripts threw, which Unity would log and go on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); pendingStarts.Clear(); coroutines.Clear(); destroys.Clear();
            scenes.Clear(); touching.Clear(); Exceptions.Clear(); Resources.assets.Clear(); Input.keys.Clear();
            PlayerPrefs.DeleteAll();
            pendingScene = activeScene = -1;
            pendingOperation = null;
            time = 0;
            Time.timeScale = 1f;
            PointerOverUI = false;
            Cursor.lockMode = CursorLockMode.None;
            Cursor.shown = true;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>Adds a scene to the build list; build creates its objects when it loads.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Registers an asset under a Resources path; a built GameObject leaves the world unawakened.</summary>
        public static void AddAsset(string path, Func<Object> build)
        {
            building = true;
            Object asset;
            try { asset = build(); } finally { building = false; }
            var go = asset as GameObject;
            if (go != null)
            {
                foreach (var g in go.Tree(true))
                {
                    g.inWorld = false;
                    objects.Remove(g);
                    components.RemoveAll(g.components.Contains);
                }
            }
            Resources.assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
        }

        public static void Press(KeyCode key) { Input.keys.Add(key); }

        /// <summary>A touch on a UI object: pointer down and up, then the button's click.</summary>
        public static bool Tap(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new EventSystems.PointerEventData(EventSystems.EventSystem.current);
            foreach (var handler in go.GetComponents<EventSystems.IPointerDownHandler>()) handler.OnPointerDown(data);
            foreach (var handler in go.GetComponents<EventSystems.IPointerUpHandler>()) handler.OnPointerUp(data);
            var button = go.GetComponent<UI.Button>();
            if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
            return true;
        }

        /// <summary>An object of the loaded scenes by name, an active one first.</summary>
        public static GameObject Find(string name)
        {
            return objects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        public static void Step()
        {
            LoadPending();
            RunStarts();
            // Each Step is one frame of exactly 0.02 seconds times Time.timeScale, with one
            // FixedUpdate and one physics step per frame. Unity instead measures deltaTime from
            // real time and runs FixedUpdate as often as its fixed timestep fits into the frame,
            // which can be zero or several times.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            if (Time.timeScale > 0f)
            {
                Broadcast("FixedUpdate");
                foreach (var c in components.ToList())
                {
                    if (!c.destroyed && c.gameObject.activeInHierarchy) c.PhysicsStep(Time.deltaTime);
                }
                Triggers();
            }
            RunStarts();
            Broadcast("Update");
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (time + 1e-6 >= co.resumeAt && (co.operation == null || co.operation.isDone)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var due in destroys.Where(d => d.Value <= time + 1e-6).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.Key);
            }
            Input.keys.Clear();
        }

        internal static void Created(GameObject go)
        {
            go.inWorld = true;
            objects.Add(go);
            components.Add(go.transform);
        }

        internal static IEnumerable<T> FindAll<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        // Scenes

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }

        internal static void RequestLoad(int index, AsyncOperation operation)
        {
            if (SceneName(index) == null)
            {
                Debug.LogError("Scene " + index + " couldn't be loaded: it is not in the build list");
                return;
            }
            pendingScene = index;
            pendingOperation = operation;
        }

        private static void LoadPending()
        {
            if (pendingScene < 0) return;
            var operation = pendingOperation;
            if (operation != null && operation.progress < 0.9f)
            {
                // An asynchronous load here is paced by frames, not by real loading work. From a
                // progress of 0 it rises to 0.3, 0.6 and 0.9 over three Steps, and the fourth Step
                // loads the scene and sets isDone.
                operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                return;
            }
            activeScene = pendingScene;
            pendingScene = -1;
            pendingOperation = null;
            foreach (var root in objects.Where(g => g.transform.parentValue == null && !g.persistent).ToList()) DestroyNow(root);
            Console.WriteLine("[scene] " + scenes[activeScene].Key);
            building = true;
            try { scenes[activeScene].Value(); } finally { building = false; }
            foreach (var root in objects.Where(g => g.transform.parentValue == null).ToList()) WakeTree(root, false);
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        // Messages

        internal static void Activate(GameObject go, Component added)
        {
            if (building || !go.inWorld || !go.activeInHierarchy) return;
            if (added != null) Wake(added as Behaviour, false);
            else WakeTree(go, true);
        }

        private static void WakeTree(GameObject go, bool enable)
        {
            foreach (var g in go.Tree(false).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList()) Wake(b, enable);
        }

        // Awake and OnEnable the first time the object is active, OnEnable again when it comes back.
        private static void Wake(Behaviour b, bool enable)
        {
            if (b == null || !b.gameObject.activeInHierarchy) return;
            bool first = !b.awoken;
            if (first)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if ((first || enable) && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
            QueueStart(b);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.inWorld) return;
            foreach (var g in go.Tree(false).ToList())
            {
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (b.awoken && b.enabled) Send(b, "OnDisable");
                }
                foreach (var co in coroutines.Where(c => c.owner.gameObject == g)) co.done = true;
            }
        }

        private static void QueueStart(Behaviour b)
        {
            if (b is MonoBehaviour && b.awoken && !b.started && !pendingStarts.Contains(b)) pendingStarts.Add(b);
        }

        private static void RunStarts()
        {
            foreach (var b in pendingStarts.ToList())
            {
                if (!b.destroyed && (!b.enabled || !b.gameObject.activeInHierarchy)) continue;
                pendingStarts.Remove(b);
                if (b.destroyed) continue;
                b.started = true;
                Send(b, "Start");
            }
        }

        private static void Broadcast(string message)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        /// <summary>Calls the message by name, private ones too; a returned IEnumerator runs as a coroutine.</summary>
        internal static void Send(Behaviour b, string message, params object[] args)
        {
            var mono = b as MonoBehaviour;
            if (mono == null) return;
            var type = b.GetType();
            MethodInfo method;
            if (!methods.TryGetValue(type.FullName + "." + message, out method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[type.FullName + "." + message] = method;
            }
            if (method == null) return;
            try
            {
                var routine = method.Invoke(b, args) as IEnumerator;
                if (routine != null) mono.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            var at = (e.StackTrace ?? "").Split('\n').FirstOrDefault() ?? "";
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at.Trim());
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
                co.done = true;
                return co;
            }
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            try
            {
                co.done = !co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                co.done = true;
            }
            if (co.done) return;
            var wait = co.routine.Current as WaitForSeconds;
            co.resumeAt = wait != null ? time + wait.seconds : 0;
            co.operation = co.routine.Current as AsyncOperation;
        }

        // Destroying

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = obj as Component;
                if (component == null) { obj.destroyed = true; return; }
                var b = component as Behaviour;
                if (b != null && b.awoken)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                components.Remove(component);
                return;
            }
            var tree = go.Tree(true).ToList();
            if (go.activeInHierarchy) Deactivate(go);
            foreach (var b in tree.SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                if (b.awoken) Send(b, "OnDestroy");
            }
            foreach (var g in tree)
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    components.Remove(c);
                }
            }
            if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
        }

        // Instantiate: copies the hierarchy, its components and their serialized fields, pointing
        // references into the hierarchy at the copies.

        internal static T Copy<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            var root = Clone(source, map);
            building = wasBuilding;
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            if (!building) WakeTree(root, false);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = source.activeSelf;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
            {
                if (!(c is Transform)) map[c] = go.AddRaw(c.GetType());
            }
            foreach (var child in source.transform.children)
            {
                var copy = Clone(child.gameObject, map);
                copy.transform.parentValue = go.transform;
                go.transform.children.Add(copy.transform);
            }
            return go;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(SerializeField), false);
                    if (serialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            var obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            var array = value as Array;
            if (array != null)
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), map), i);
                return result;
            }
            var list = value as IList;
            if (list != null)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) result.Add(CopyValue(item, map));
                return result;
            }
            if (value == null || value is string || !value.GetType().IsClass || !value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
            var instance = Activator.CreateInstance(value.GetType());
            CopyFields(value, instance, value.GetType(), map);
            return instance;
        }

        // Physics: trigger enter and exit between boxes that begin or stop overlapping.

        private static void Triggers()
        {
            var colliders = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // A pair counts here when either collider is a trigger and their axis-aligned
                    // bounds overlap, with no Rigidbody needed. Unity sends trigger messages only
                    // when one of the two has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            }
            // Only enter and exit are sent here, whereas Unity also sends OnTriggerStay on every
            // physics step while a pair keeps overlapping.
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            var left = touching.Where(p => !now.Contains(p)).ToList();
            touching = now;
            foreach (var p in entered)
            {
                Tell(p.Item1, "OnTriggerEnter", p.Item2);
                Tell(p.Item2, "OnTriggerEnter", p.Item1);
            }
            foreach (var p in left)
            {
                if (!Alive(p.Item1) || !Alive(p.Item2)) continue;
                Tell(p.Item1, "OnTriggerExit", p.Item2);
                Tell(p.Item2, "OnTriggerExit", p.Item1);
            }
        }

        private static bool Alive(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

        private static void Tell(Collider c, string message, Collider other)
        {
            if (!Alive(c)) return;
            foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                // Only enabled behaviours hear trigger messages here, whereas Unity sends them to
                // disabled MonoBehaviours too.
                if (b.awoken && b.enabled) Send(b, message, other);
            }
        }
    }
}

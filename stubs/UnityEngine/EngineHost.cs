// Engine stand-in: the part of the Unity player that the game does not see. It keeps the live
// objects, calls the MonoBehaviour messages in Unity's order, runs Invoke and coroutines, loads the
// registered scenes and destroys objects at the end of the frame. The player program and the tests
// drive it one frame at a time, so game time moves only with the frames they run.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float at;
            public float repeat;
        }

        class PendingLoad
        {
            public string scene;
            public bool additive;
            public AsyncOperation operation;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<PendingLoad> loads = new List<PendingLoad>();
        static readonly Dictionary<string, Type> scenes = new Dictionary<string, Type>();
        static readonly Dictionary<string, Type> prefabs = new Dictionary<string, Type>();
        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static int suspended;
        internal static int requestsInFlight;

        /// <summary>How many WWW requests are on their way; a test waits for them so that its frames are repeatable.</summary>
        public static int RequestsInFlight
        {
            get { return Volatile.Read(ref requestsInFlight); }
        }
        internal static bool buildingAsset;

        /// <summary>Called with each scene's root object once it is built, before its Awake.</summary>
        public static Action<string, GameObject> SceneBuilt;

        /// <summary>Every exception that a script threw during a frame, as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void RegisterScene(string name, Type rootComponent)
        {
            scenes[name] = rootComponent;
        }

        /// <summary>A prefab that Resources.Load gives for a path: built from its root component type as a prefab asset.</summary>
        public static void RegisterPrefab(string path, Type rootComponent)
        {
            prefabs[path] = rootComponent;
        }

        /// <summary>A prefab asset built from its root component type, its serialized fields filled as a scene's are.</summary>
        public static GameObject BuildPrefab(Type rootComponent, string name)
        {
            return SceneBuilder.Build(rootComponent, name, true);
        }

        internal static GameObject LoadPrefab(string path)
        {
            Type type;
            return prefabs.TryGetValue(path, out type) ? SceneBuilder.Build(type, System.IO.Path.GetFileName(path), true) : null;
        }

        /// <summary>Destroys every object and starts time again from zero; the registered scenes stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null) DestroyNow(go);
            }
            objects.Clear();
            invokes.Clear();
            toDestroy.Clear();
            loads.Clear();
            Exceptions.Clear();
            Input.Reset();
            Time.Reset();
        }

        /// <summary>A key press, read as up by Input during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        /// <summary>Hears each pause (true) and resume (false) of the app, as the phone's own services hear it.</summary>
        public static event Action<bool> Paused;

        /// <summary>The app goes to the background (true) or comes back (false): the phone's services hear of it, then every active script gets OnApplicationPause, as Unity sends it.</summary>
        public static void Pause(bool paused)
        {
            if (Paused != null) Paused(paused);
            foreach (GameObject go in LiveObjects()) Deliver(go, "OnApplicationPause", paused);
        }

        /// <summary>The root objects of the loaded scenes, in the order they were made.</summary>
        public static List<GameObject> Roots()
        {
            return LiveObjects().FindAll(go => go.transform.parent == null);
        }

        /// <summary>Runs one frame of dt seconds: scene loads, Start, Update, Invoke, coroutines, LateUpdate, destruction.</summary>
        public static void Frame(float dt)
        {
            // No FixedUpdate, physics or OnGUI step runs in a frame, unlike Unity's player loop.
            Time.Advance(dt);
            foreach (PendingLoad load in loads.ToArray())
            {
                loads.Remove(load);
                BuildScene(load.scene, load.additive);
                load.operation.progressValue = 1f;
                load.operation.done = true;
            }
            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Message(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Runs(b)) Message(b, "Update");
            }
            RunInvokes();
            foreach (MonoBehaviour b in behaviours)
            {
                foreach (Coroutine co in b.coroutines.ToArray())
                {
                    // A disabled behaviour's coroutines wait here; Unity keeps running them until
                    // the object is deactivated or destroyed.
                    if (!co.done && Runs(b) && co.Ready) co.Step();
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Runs(b)) Message(b, "LateUpdate");
            }
            foreach (KeyValuePair<Object, float> entry in toDestroy.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    toDestroy.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.awoken) result.Add(b);
                }
            }
            return result;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static List<GameObject> LiveObjects()
        {
            return objects.FindAll(go => !go.isAsset && !go.destroyed);
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (typesByName.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(name);
                if (t != null) break;
            }
            typesByName[name] = t;
            return t;
        }

        internal static AsyncOperation LoadScene(string name, bool additive, bool async)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            if (async)
            {
                loads.Add(new PendingLoad { scene = name, additive = additive, operation = op });
                return op;
            }
            // The scene is built at once; Unity's non-async load completes in the next frame.
            BuildScene(name, additive);
            op.progressValue = 1f;
            op.done = true;
            return op;
        }

        static void BuildScene(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject root in Roots())
                {
                    if (!root.dontDestroyOnLoad) DestroyNow(root);
                }
            }
            GameObject go = SceneBuilder.Build(scenes[name], name);
            if (SceneBuilt != null) SceneBuilt(name, go);
            ActivateTree(go);
        }

        internal static void Suspend()
        {
            suspended++;
        }

        internal static void ResumeAndActivate(GameObject root)
        {
            suspended--;
            if (suspended == 0 && root != null) ActivateTree(root);
        }

        static void ActivateTree(GameObject root)
        {
            if (root.activeInHierarchy) ActiveChanged(root, true);
        }

        internal static void SetAsset(Transform t, bool asset)
        {
            foreach (Transform d in t.SelfAndDescendants()) d.gameObject.isAsset = asset;
        }

        internal static void Activate(Component c)
        {
            if (suspended > 0) return;
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Message(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset || suspended > 0) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                if (nowActive)
                {
                    if (go.activeInHierarchy) Activate(b);
                }
                else if (b.awoken)
                {
                    if (b.enabled) Message(b, "OnDisable");
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour, bool enabled)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b.awoken || suspended > 0 || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            Message(b, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            toDestroy.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform)
            {
                // Destroying a Transform takes its whole GameObject here; Unity refuses it and
                // logs an error.
                DestroyNow(comp.gameObject);
            }
            else if (comp != null)
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken)
            {
                if (active && b.enabled) Message(b, "OnDisable");
                b.StopAllCoroutines();
                Message(b, "OnDestroy");
                invokes.RemoveAll(i => i.target == b);
            }
            c.destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1 && !candidate.IsGenericMethodDefinition)
                    {
                        m = candidate;
                        if (candidate.GetParameters().Length == 0) break;
                    }
                }
            }
            methods[key] = m;
            return m;
        }

        static void Message(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            object result = Invoke(b, m, null);
            System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
            if (routine != null && name == "Start") b.StartCoroutine(routine);
        }

        /// <summary>Calls a method by name on a component, as SendMessage and Invoke do; returns its result.</summary>
        internal static object Call(Component c, string name, object arg, bool hasArg)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { hasArg ? arg : null };
            return Invoke(c, m, args);
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
        }

        internal static bool Deliver(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                if (FindMethod(c.GetType(), name) == null) continue;
                received = true;
                Call(c, name, value, true);
            }
            return received;
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            if (!Deliver(go, name, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Exists(i => i.target == target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.at > Time.time || !invokes.Contains(entry)) continue;
                if (entry.target.destroyed)
                {
                    invokes.Remove(entry);
                    continue;
                }
                if (entry.repeat > 0) entry.at += entry.repeat;
                else invokes.Remove(entry);
                // A method name that is not found passes without a log, and a one-parameter method
                // is called with a null argument; Unity's Invoke logs that such a method couldn't
                // be called.
                Call(entry.target, entry.method, null, false);
            }
        }
    }
}

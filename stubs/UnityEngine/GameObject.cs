// Engine stand-in: a GameObject holds its components and is active or not; lifecycle calls run
// through EngineHost as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        bool activeSelfFlag = true;
        Transform cachedTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = EngineHost.buildingAsset;
            cachedTransform = new Transform();
            cachedTransform.Attach(this);
            components.Add(cachedTransform);
            EngineHost.Register(this);
        }

        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return cachedTransform; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed || !activeSelfFlag) return false;
                Transform p = cachedTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            bool after = activeInHierarchy;
            if (before != after) EngineHost.ActiveChanged(this, after);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in cachedTransform.SelfAndDescendants())
            {
                t.gameObject.SetActive(state);
            }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        /// <summary>
        /// Compares the strings only, so an undefined tag just gives false here, unlike Unity,
        /// which reports an undefined tag as an error.
        /// </summary>
        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type.IsAbstract) throw new ArgumentException("Cannot add an abstract component: " + type);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (activeInHierarchy) EngineHost.Activate(c);
            return c;
        }

        public Component AddComponent(string className)
        {
            Type t = EngineHost.FindType(className);
            return t == null ? null : AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (c.GetType().Name == type && !c.destroyed) return c;
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Transform t in cachedTransform.SelfAndDescendants())
            {
                if (!t.gameObject.activeInHierarchy && !t.gameObject.isAsset) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            object c = GetComponentInChildren(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> result = new List<Component>();
            foreach (Transform t in cachedTransform.SelfAndDescendants())
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isAsset) continue;
                result.AddRange(t.gameObject.GetComponents(type));
            }
            return result.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        /// <summary>
        /// Walks up from this object without checking whether each object is active, unlike Unity,
        /// which returns a component here only from an active GameObject.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = cachedTransform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            EngineHost.SendMessage(this, methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = cachedTransform; t != null; t = t.parent)
            {
                received |= EngineHost.Deliver(t.gameObject, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            SendMessageUpwards(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Transform t in cachedTransform.SelfAndDescendants())
            {
                received |= EngineHost.Deliver(t.gameObject, methodName, parameter);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && rooted && t.parent != null) match = false;
                if (match) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        /// <summary>
        /// Any tag string is accepted, and one that no live object carries gives an empty array, so
        /// FindGameObjectWithTag gives null for it; Unity instead throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.activeInHierarchy && go.tag == tag) result.Add(go);
            }
            return result.ToArray();
        }
    }
}

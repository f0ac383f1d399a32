// Engine stand-in: builds a scene object from its root component type, as the scene file would hold
// it. Each serialized field (public, or [SerializeField]) of a GameObject or Component type gets a
// new child object named after the field, with that component, and so on down. A field whose type
// already stands on the path up to the root, or that is hidden from the inspector, stays null; arrays
// stay empty. A field named as a prefab ("...Prefab") gets an object outside the scene, as a prefab
// asset is, and a field of the same type as a prefab field beside it stays null: it is the slot that
// the game fills with the live copy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class SceneBuilder
    {
        internal static GameObject Build(Type rootType, string name, bool asset = false)
        {
            EngineHost.Suspend();
            bool wasAsset = EngineHost.buildingAsset;
            EngineHost.buildingAsset = asset;
            GameObject go = new GameObject(name);
            Component root = go.AddComponent(rootType);
            Fill(root, new List<Type> { rootType });
            EngineHost.buildingAsset = wasAsset;
            EngineHost.ResumeAndActivate(null);
            return go;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (f.Name.Contains("<")) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) yield return f;
                }
            }
        }

        static bool IsPrefabName(string name)
        {
            string n = name.ToLowerInvariant();
            return n.Contains("prefab") || n.Contains("prebab");
        }

        static bool Buildable(Type t)
        {
            if (t == typeof(GameObject) || t == typeof(Transform)) return true;
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && !t.IsGenericTypeDefinition;
        }

        static void Fill(Component owner, List<Type> path)
        {
            List<FieldInfo> fields = new List<FieldInfo>(SerializedFields(owner.GetType()));
            HashSet<Type> prefabTypes = new HashSet<Type>();
            foreach (FieldInfo f in fields)
            {
                if (IsPrefabName(f.Name)) prefabTypes.Add(f.FieldType);
            }
            foreach (FieldInfo f in fields)
            {
                Type t = f.FieldType;
                if (t.IsArray && Buildable(t.GetElementType()))
                {
                    if (f.GetValue(owner) == null) f.SetValue(owner, Array.CreateInstance(t.GetElementType(), 0));
                    continue;
                }
                if (!Buildable(t) || f.GetValue(owner) != null || path.Contains(t) || f.IsDefined(typeof(HideInInspector), true)) continue;
                bool prefab = IsPrefabName(f.Name);
                if (!prefab && prefabTypes.Contains(t)) continue;
                bool wasAsset = EngineHost.buildingAsset;
                EngineHost.buildingAsset = wasAsset || prefab;
                GameObject child = new GameObject(f.Name);
                if (!prefab) child.transform.SetParent(owner.transform, false);
                Object value = child;
                if (t == typeof(Transform))
                {
                    value = child.transform;
                }
                else if (t != typeof(GameObject))
                {
                    Component c = child.AddComponent(t);
                    value = c;
                    path.Add(t);
                    Fill(c, path);
                    path.RemoveAt(path.Count - 1);
                }
                EngineHost.buildingAsset = wasAsset;
                f.SetValue(owner, value);
            }
        }
    }
}

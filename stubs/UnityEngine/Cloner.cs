// Engine stand-in: Instantiate. Copies a whole hierarchy with its components' serialized fields;
// references to objects inside the copied hierarchy point at the copies, as in Unity. Awake and
// OnEnable run on the copy once it is complete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            EngineHost.Suspend();
            bool wasAsset = EngineHost.buildingAsset;
            EngineHost.buildingAsset = false;
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            EngineHost.buildingAsset = wasAsset;
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            EngineHost.ResumeAndActivate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            if (!source.activeSelf) go.SetActive(false);
            Transform st = source.transform;
            Transform t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = go.AddComponent(c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled) ((Behaviour)cc).enabled = false;
                map[c] = cc;
            }
            foreach (Transform child in st.children) CopyTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SceneBuilder.SerializedFields(from.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(from), f.FieldType, map, 0, out value)) f.SetValue(to, value);
            }
        }

        static bool Serializable(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)
                || (t.IsValueType && t.Namespace == "UnityEngine") || typeof(Object).IsAssignableFrom(t)
                || t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static bool TryCopy(object value, Type declared, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            if (!Serializable(declared) || depth > 8) return false;
            // A null reference or null string stays null in the copy; Unity's serializer brings a
            // null string, array, list or plain serializable object back as an empty one.
            if (value == null || value is string || declared.IsPrimitive || declared.IsEnum) return true;
            Object obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                if (map.TryGetValue(obj, out mapped)) copy = mapped;
                return true;
            }
            if (declared.IsArray)
            {
                Type et = declared.GetElementType();
                Array src = (Array)value;
                Array dst = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object item;
                    TryCopy(src.GetValue(i), et, map, depth + 1, out item);
                    dst.SetValue(item, i);
                }
                copy = dst;
                return true;
            }
            if (value is IList && declared.IsGenericType)
            {
                Type et = declared.GetGenericArguments()[0];
                IList dst = (IList)Activator.CreateInstance(declared);
                foreach (object e in (IList)value)
                {
                    object item;
                    TryCopy(e, et, map, depth + 1, out item);
                    dst.Add(item);
                }
                copy = dst;
                return true;
            }
            if (declared.IsValueType) return true;
            // The copy takes the value's runtime type; without SerializeReference, Unity's
            // serializer rebuilds a plain object as the field's declared type.
            object clone = Activator.CreateInstance(value.GetType(), true);
            foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object v;
                if (SceneBuilder.IsSerialized(f) && TryCopy(f.GetValue(value), f.FieldType, map, depth + 1, out v)) f.SetValue(clone, v);
            }
            copy = clone;
            return true;
        }
    }
}

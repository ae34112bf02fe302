// Stand-in for the engine's Instantiate: deep-copies a GameObject with its children, components and
// serialized fields (public or [SerializeField]), remapping references inside the copied hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>The copy keeps the original's local position, rotation and scale under parent.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            if (SourceObject(original) == null) return CloneAsset(original);
            return Clone(original, parent, Vector3.zero, Quaternion.identity, false);
        }

        internal static Object Clone(Object original, Transform parent, Vector3 position, Quaternion rotation)
        {
            if (SourceObject(original) == null) return CloneAsset(original);
            return Clone(original, parent, position, rotation, true);
        }

        private static GameObject SourceObject(Object original)
        {
            if (original is GameObject) return (GameObject)original;
            if (original is Component) return ((Component)original).gameObject;
            return null;
        }

        private static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Dictionary<object, object> map = new Dictionary<object, object>();
            map[original] = copy;
            CopyFields(original, copy, map);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static Object Clone(Object original, Transform parent, Vector3 position, Quaternion rotation, bool world)
        {
            GameObject source = SourceObject(original);
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> p in map.ToList())
            {
                if (p.Key is Component) CopyFields(p.Key, p.Value, map);
            }
            root._activeSelf = false;
            if (parent != null) root.transform.SetParent(parent, false);
            if (world)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            root.SetActive(source._activeSelf);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy._activeSelf = source._activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachComponent(cc);
                map[c] = cc;
                if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform._parent = copy.transform;
                copy.transform._children.Add(cc.transform);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Cloner).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
            }
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(from), map, out value)) f.SetValue(to, value);
            }
        }

        private static bool TryCopy(object value, Dictionary<object, object> map, out object result)
        {
            result = value;
            // Null stays null here, even in a serializable-class field, which Unity's serializer
            // fills with a new instance.
            if (value == null) return true;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return true;
            if (value is Object)
            {
                object mapped;
                if (map.TryGetValue(value, out mapped)) result = mapped;
                return true;
            }
            if (value is Delegate) return false;
            if (type.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object e;
                    TryCopy(src.GetValue(i), map, out e);
                    dst.SetValue(e, i);
                }
                result = dst;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(type);
                foreach (object item in src)
                {
                    object e;
                    TryCopy(item, map, out e);
                    dst.Add(e);
                }
                result = dst;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy;
                // An object met twice stays shared in the copy here; Unity serializes such objects
                // inline, so each field gets its own copy.
                if (map.TryGetValue(value, out copy))
                {
                    result = copy;
                    return true;
                }
                copy = Activator.CreateInstance(type, true);
                map[value] = copy;
                CopyFields(value, copy, map);
                result = copy;
                return true;
            }
            return false;
        }
    }
}

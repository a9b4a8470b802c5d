// Stand-in for the Unity engine's serializer: the empty values it gives a component's serialized
// fields, and the copy Object.Instantiate makes of an object tree. Not Unity: a plain replacement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Serializer
    {
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        yield return f;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && t.Assembly != typeof(object).Assembly;
        }

        /// <summary>As Unity's serializer does: a null string, array, List or [Serializable] class field gets an empty value.</summary>
        public static void FillDefaults(object target, int depth)
        {
            // Nested [Serializable] classes are filled only down to depth 6 here, while Unity's
            // serializer goes on to a depth limit of ten.
            if (depth > 6) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = "";
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                else if (IsSerializableClass(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    value = Activator.CreateInstance(t, true);
                    FillDefaults(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }
    }

    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                // An Object that is neither a GameObject nor a Component gets a shallow field copy
                // here, so its lists, arrays and class instances stay shared with the original;
                // Unity's Instantiate gives the copy its own serialized data.
                foreach (FieldInfo f in AllFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = Engine.building;
            Engine.building = true;
            GameObject clone;
            try
            {
                clone = CopyTree(source, parent, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        foreach (FieldInfo f in from.GetType().Assembly == typeof(Object).Assembly ? AllFields(from.GetType()) : Serializer.SerializedFields(from.GetType()))
                            if (f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Object))
                                f.SetValue(pair.Value, CopyValue(f.GetValue(from), map, 0));
            }
            finally { Engine.building = wasBuilding; }
            clone.name = source.name + "(Clone)";
            if (placed)
            {
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            if (!Engine.building && clone.activeInHierarchy) Engine.AwakeTree(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasAsset = Engine.buildingAsset;
            Engine.buildingAsset = false;
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            Engine.buildingAsset = wasAsset;
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyPose(source.transform);
            if (parent != null) copy.transform.SetParentLocal(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component added = (Component)Activator.CreateInstance(c.GetType(), true);
                added.owner = copy;
                copy.components.Add(added);
                map[c] = added;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && f.Name != "owner" && f.Name != "awoken" && f.Name != "started") yield return f;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 6) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is UnityEngine.Events.UnityEvent e) return e.Copy();
            Type t = value.GetType();
            if (value is Array array && !t.GetElementType().IsPrimitive)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return result;
            }
            if (value is Array primitives) return primitives.Clone();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList result = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) result.Add(CopyValue(item, map, depth + 1));
                return result;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                object result = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in AllFields(t)) f.SetValue(result, CopyValue(f.GetValue(value), map, depth + 1));
                return result;
            }
            // Any other reference value, such as a Dictionary or a class without [Serializable],
            // is passed through unchanged, so clone and original share one object. Unity does not
            // serialize such fields, so its clone keeps what the new component's own initializers
            // set.
            return value;
        }
    }
}

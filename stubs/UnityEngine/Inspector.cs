// Stand-in for the inspector data that Unity's scene files hold: when a game component is added, each null
// serialized reference gets what Unity's serializer gives it: a blank engine object named after the field, the
// game component already in the scene or a new one, a new [Serializable] instance, an empty list or array.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Inspector
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t.Assembly != engine && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.FieldType.IsSubclassOf(typeof(Delegate)))
                        yield return f;
        }

        internal static void Wire(Component c)
        {
            if (c.destroyed || c.GetType().Assembly == engine) return;
            WireFields(c, c.gameObject, 0);
        }

        static void WireFields(object target, GameObject owner, int depth)
        {
            foreach (FieldInfo f in Serialized(target.GetType()))
            {
                object value = f.GetValue(target);
                Type type = f.FieldType;
                if (type.IsArray)
                {
                    Array array = value as Array ?? Array.CreateInstance(type.GetElementType(), 0);
                    for (int i = 0; i < array.Length; i++)
                        if (IsNull(array.GetValue(i))) array.SetValue(Make(type.GetElementType(), f.Name + i, owner, depth, true), i);
                    f.SetValue(target, array);
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList list = (IList)value ?? (IList)Activator.CreateInstance(type);
                    for (int i = 0; i < list.Count; i++)
                        if (IsNull(list[i])) list[i] = Make(type.GetGenericArguments()[0], f.Name + i, owner, depth, true);
                    f.SetValue(target, list);
                }
                else if (IsNull(value))
                {
                    object made = Make(type, f.Name, owner, depth);
                    if (made != null) f.SetValue(target, made);
                }
            }
        }

        static bool IsNull(object value) { return value == null || value is Object o && !o; }

        // An element of a list the scene sizes is an object of its own; a single field gets the scene's one.
        static object Make(Type type, string name, GameObject owner, int depth, bool element = false)
        {
            if (type == typeof(string)) return "";
            if (type == typeof(GameObject)) return Child(name, owner);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.Assembly != engine && !element)
                {
                    Object existing = EngineLoop.FindAll(type, true).FirstOrDefault();
                    if (existing != null || type.IsAbstract) return existing;
                }
                if (type.IsAbstract) return null;
                GameObject go = Child(name, owner);
                return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                if (EngineLoop.SharedAssets.TryGetValue(type, out ScriptableObject shared)) return shared;
                Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            // Plain [Serializable] instances are built only four levels below the component here,
            // and fields deeper than that stay null; Unity's serializer nests such values down to
            // its depth limit of ten levels.
            if (depth < 4 && type.IsClass && !type.IsAbstract && type.IsSerializable && (type.Assembly != engine || typeof(Events.UnityEventBase).IsAssignableFrom(type))
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object plain = Activator.CreateInstance(type, true);
                WireFields(plain, owner, depth + 1);
                return plain;
            }
            return null;
        }

        static GameObject Child(string name, GameObject owner)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        // Instantiate: the copy gets the original's serialized fields; references inside the cloned tree point
        // at their copies, lists and plain [Serializable] values are copied.
        internal static void CopyFields(Object copy, Dictionary<Object, Object> map, Object original = null)
        {
            if (original == null) original = map.First(kv => kv.Value == copy).Key;
            foreach (FieldInfo f in Serialized(copy.GetType()).Concat(EngineFields(copy.GetType())))
                f.SetValue(copy, Copy(f.GetValue(original), map, 0));
        }

        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                if (t.Assembly == engine)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && f.IsDefined(typeof(SerializeField), true)) yield return f;
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsValueType || value is string || depth > 4 || value is Delegate) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(Copy(item, map, depth + 1));
                return copy;
            }
            // A field whose class is not [Serializable] keeps the original's own reference in the
            // copy here. Unity's Instantiate carries over only serialized data, so in Unity such a
            // field is not shared with the original.
            if (!type.IsSerializable || type.GetConstructor(Type.EmptyTypes) == null) return value;
            object plain = Activator.CreateInstance(type, true);
            foreach (FieldInfo f in Serialized(type)) f.SetValue(plain, Copy(f.GetValue(value), map, depth + 1));
            return plain;
        }
    }
}

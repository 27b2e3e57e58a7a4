// Stand-in for the Unity engine's Instantiate: copies a hierarchy field by field, pointing references inside it at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>());
                return (T)copy;
            }

            var map = new Dictionary<object, object>();
            Engine.cloning++;
            GameObject rootCopy;
            try
            {
                rootCopy = CopyHierarchy(source, map);
                rootCopy.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, pair.Value, map);
                        Engine.ComponentAdded((Component)pair.Value);
                    }
                }
            }
            finally
            {
                Engine.cloning--;
            }

            Transform t = rootCopy.transform;
            if (parent != null) t.SetParent(parent, position.HasValue);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            Engine.Activate(rootCopy);
            return original is GameObject ? (T)(Object)rootCopy : (T)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.activated = false;
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            CopyFields(source.transform, copy.transform, map, typeof(Transform));
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>A stand-in's fields are all copied but the [NonSerialized]; a script's as the engine serializes them.</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map, Type stopAt = null)
        {
            for (Type type = from.GetType(); type != null && type != typeof(object) && type != stopAt; type = type.BaseType)
            {
                bool engineType = FromEngine(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !(engineType || IsSerializedField(f))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static bool FromEngine(Type t) => t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Spine";

        static bool IsSerializedField(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);

        static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            // A public Dictionary field passes this test, since .NET marks Dictionary
            // [Serializable], and so does a jagged array such as int[][]; here such fields are
            // copied into the clone, while Unity serializes neither, so in a Unity clone they keep
            // what the new instance was constructed with.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Assembly == typeof(Object).Assembly || t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case string _:
                    return value;
                case Delegate d:
                    // A listener of an object inside the copied hierarchy calls the copy, as a persistent listener does.
                    return Delegate.Combine(d.GetInvocationList().Select(one =>
                        one.Target != null && map.TryGetValue(one.Target, out object target)
                            ? Delegate.CreateDelegate(one.GetType(), target, one.Method) : one).ToArray());
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type t = value.GetType();
            bool fromEngine = FromEngine(t);
            if (t.IsPrimitive || t.IsEnum || t.IsValueType && fromEngine) return value;
            if (!fromEngine && !t.IsSerializable) return value;
            object copy = t.IsValueType ? value : Activator.CreateInstance(t, true);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}

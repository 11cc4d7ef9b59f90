// Stand-in for the Unity engine: Instantiate. Clones a whole hierarchy, copies the fields Unity
// serializes (public or [SerializeField], never events or delegates; every field of the engine's own
// components), points references into the original hierarchy at the clones, then wakes the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(root, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            Host.roots.Add(copy);
            copy.name = root.name + "(Clone)";
            copy.transform.localPosition = position ?? root.transform.position;
            copy.transform.localRotation = rotation ?? root.transform.rotation;
            Host.Wake(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            Host.roots.Remove(go);
            map[source] = go;
            go.SetActiveQuiet(source.activeSelf);
            var t = go.transform;
            map[source.transform] = t;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = go;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.AttachQuiet(t);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                if (type == typeof(MonoBehaviour) || type == typeof(Component) || type == typeof(Object)) continue;
                foreach (var f in type.GetFields(Fields))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsNotSerialized) continue;
                    // Public readonly fields are copied here too. Unity's serializer skips
                    // readonly fields, so Instantiate leaves them as the constructor set them.
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null field stays null. Unity does not keep null in a field whose type is a
                // serializable class of the project's own: it gives the clone a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var clone) ? clone : o;
                case string s: return s;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Map(item, map));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsClass && type.IsSerializable)
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}

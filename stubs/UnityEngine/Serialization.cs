// Stand-in for the game engine's serializer: default field values after AddComponent, and Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngineType(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("TMPro") || t.Namespace.StartsWith("Spine"));

        /// <summary>The fields the serializer keeps: public ones of scripts, the state of engine components.</summary>
        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            // Private script fields marked SerializeField are not kept here, while Unity
            // serializes them along with public ones. So such fields keep their constructor values
            // after FillDefaults and are not copied by Instantiate.
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (IsEngineType(t) || f.IsPublic) yield return f;
                }
        }

        static bool IsSerializableClass(Type t) => t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);

        /// <summary>Strings, arrays and serializable classes are never left null, as the serializer leaves them.</summary>
        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > 6) return;
            Type type = target.GetType();
            IEnumerable<FieldInfo> fields = target is Component ? Serialized(type) : type.GetFields(BindingFlags.Instance | BindingFlags.Public);
            foreach (FieldInfo f in fields)
            {
                if (f.GetValue(target) != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(target, "");
                else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                else if (IsSerializableClass(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(ft);
                    FillDefaults(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        /// <summary>A copy of a serialized value; references into the copied hierarchy point at the copies.</summary>
        internal static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case UnityEvent e: return e.CopyWith(target => target is Object o && map.TryGetValue(o, out Object m) ? m : target);
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Copy(item, map));
                    return newList;
            }
            Type t = value.GetType();
            if (t.IsValueType || !IsSerializableClass(t)) return value;
            object clone = Activator.CreateInstance(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(clone, Copy(f.GetValue(value), map));
            return clone;
        }
    }

    internal static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate takes a GameObject or a component");
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = Host.building;
            Host.building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform))
                        foreach (FieldInfo f in Serialization.Serialized(c.GetType())) f.SetValue(pair.Value, Serialization.Copy(f.GetValue(c), map));
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { Host.building = wasBuilding; }
            Host.SyncActive(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            {
                tag = source.tag, layer = source.layer
            };
            go.activeSelfValue = source.activeSelfValue;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rt) ((RectTransform)go.transform).sizeDelta = rt.sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
    }
}

// Stand-in for the game engine: copies a GameObject hierarchy with its components' serialized and
// public field values, the way Instantiate does; references into the original point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        // The fields the engine keeps for a type: public ones and [SerializeField] ones, up the class chain.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (_fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        list.Add(f);
            return _fields[type] = list.ToArray();
        }

        // Every instance field, for the engine's own components whose state lives in private fields.
        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly || t.Assembly == typeof(Object).Assembly) yield return f;
        }

        internal static ScriptableObject CloneScriptableObject(ScriptableObject so)
        {
            var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
            // Field values are copied as they are, so lists and arrays end up shared with the
            // original; Unity's Instantiate gives the copy its own.
            foreach (FieldInfo f in SerializedFields(so.GetType())) f.SetValue(copy, f.GetValue(so));
            copy.name = so.name + "(Clone)";
            return copy;
        }

        internal static GameObject CloneHierarchy(GameObject source, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneObjects(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            return clone;
        }

        private static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source._transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.layer = source.layer;
            go._activeSelf = source._activeSelf;
            map[source] = go;
            map[source._transform] = go._transform;
            CopyTransform(source._transform, go._transform);
            if (parent != null)
            {
                go._transform._parent = parent;
                parent._children.Add(go._transform);
            }
            foreach (Component c in source._components)
            {
                if (c is Transform || c._destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                go._components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source._transform._children) CloneObjects(child._gameObject, go._transform, map);
            return go;
        }

        private static void CopyTransform(Transform from, Transform to)
        {
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform rf && to is RectTransform rt)
            {
                rt.anchorMin = rf.anchorMin;
                rt.anchorMax = rf.anchorMax;
                rt.pivot = rf.pivot;
                rt.sizeDelta = rf.sizeDelta;
            }
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour bf) ((Behaviour)to).enabled = bf.enabled;
            IEnumerable<FieldInfo> fields = from.GetType().Assembly == typeof(Object).Assembly ? AllFields(from.GetType()) : SerializedFields(from.GetType());
            foreach (FieldInfo f in fields)
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            // Delegate fields are copied and rebound here; Unity does not serialize delegates, so
            // its clone keeps the field's initial value.
            if (value is Delegate d) return CopyDelegate(d, map);
            if (depth > 8) return value;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            // Dictionaries are copied too; Unity does not serialize them, so its clone keeps the
            // field's initial value.
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in dict) copy[entry.Key] = CopyValue(entry.Value, map, depth + 1);
                return copy;
            }
            if (type.IsValueType) return value;
            if (type.IsSerializable || type.Namespace == "UnityEngine.Events")
            {
                object copy = Activator.CreateInstance(type, true);
                // Private and [NonSerialized] fields of the nested object are copied as well;
                // Unity copies only the fields it serializes.
                foreach (FieldInfo f in AllFields(type)) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            // Any other object is shared with the original; Unity leaves a field of a
            // non-serializable class at its initial value.
            return value;
        }

        // A listener bound to an object of the copied hierarchy is bound to its copy.
        private static Delegate CopyDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate single in d.GetInvocationList())
            {
                Delegate copy = single.Target is Object o && map.TryGetValue(o, out Object mapped)
                    ? Delegate.CreateDelegate(single.GetType(), mapped, single.Method)
                    : single;
                result = Delegate.Combine(result, copy);
            }
            return result;
        }
    }
}

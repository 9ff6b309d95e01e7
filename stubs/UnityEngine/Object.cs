// Stand-in for UnityEngine.Object (Unity is not on this machine): identity, names, Instantiate (hierarchy clone by reflection), Destroy at the end of the frame, and Unity's "destroyed equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private int _id = ++_nextId;
        private string _name = "";
        internal bool destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => _name;

        internal virtual void SetName(string value) => _name = value ?? "";

        public int GetInstanceID() => _id;

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            var aNull = IsNull(a);
            var bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode() => _id;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, false, default, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, false, default, default);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Clone(original, parent, worldPositionStays, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, false, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, false, true, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                EngineLoop.ScheduleDestroy(obj, t);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in GameObject.all)
            {
                var found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in GameObject.all)
            {
                if (go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
            }
            return found.ToArray();
        }

        private static Object Clone(Object original, Transform parent, bool worldStays, bool posed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy._id = ++_nextId;
                map[original] = copy;
                Cloner.CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                Messages.Send(copy, Msg.Awake);
                Messages.Send(copy, Msg.OnEnable);
                return copy;
            }
            var clone = Cloner.CloneTree(source, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    Cloner.CopyFields(c, (Component)pair.Value, map);
                }
            }
            var t = clone.transform;
            var from = source.transform;
            t.AttachTo(parent);
            if (posed)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else if (parent != null)
            {
                if (worldStays)
                {
                    t.position = from.position;
                    t.rotation = from.rotation;
                }
            }
            else
            {
                t.localPosition = from.position;
                t.localRotation = from.rotation;
            }
            clone.name = source.name + "(Clone)";
            clone.RefreshTree();
            return original is Component ? (Object)map[original] : clone;
        }
    }

    // Copies a GameObject hierarchy: references into the copied hierarchy are redirected to the copies;
    // arrays, lists, dictionaries and [Serializable] plain classes get their own copies, as Unity's serialization gives.
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, bool> _deepStructs = new Dictionary<Type, bool>();

        internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = GameObject.CreateBare(source.name, source.transform.GetType());
            go.activeSelfValue = source.activeSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            map[source] = go;
            map[source.transform] = go.transform;
            var st = source.transform;
            var t = go.transform;
            t.localPos = st.localPos;
            t.localRot = st.localRot;
            t.localScl = st.localScl;
            CopyFields(st, t, map);
            foreach (var c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var copy = GameObject.CreateComponent(c.GetType());
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabledValue = b.enabled;
                }
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in st)
            {
                CloneTree(child.gameObject, map).transform.AttachTo(t);
            }
            return go;
        }

        internal static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (var f in FieldsOf(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map));
            }
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            if (_fields.TryGetValue(type, out var fields))
            {
                return fields;
            }
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                 && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            return _fields[type] = list.ToArray();
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate)
            {
                return value;
            }
            if (type.IsValueType)
            {
                if (!IsDeepStruct(type))
                {
                    return value;
                }
                var boxed = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, boxed, map);
                return boxed;
            }
            if (map.TryGetValue(value, out var done))
            {
                return done;
            }
            object copy;
            if (value is Array array && array.Rank == 1)
            {
                var a = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = a;
                for (var i = 0; i < array.Length; i++)
                {
                    a.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return a;
            }
            if (value is Events.UnityEventBase)
            {
                copy = Activator.CreateInstance(type, true);
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (var item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dict = (IDictionary)Activator.CreateInstance(type);
                map[value] = dict;
                foreach (DictionaryEntry e in (IDictionary)value)
                {
                    dict[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                }
                return dict;
            }
            else if (type.IsDefined(typeof(SerializableAttribute), false) && !type.FullName.StartsWith("System.", StringComparison.Ordinal))
            {
                copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map);
            }
            else
            {
                copy = value;
            }
            map[value] = copy;
            return copy;
        }

        private static bool IsDeepStruct(Type type)
        {
            if (_deepStructs.TryGetValue(type, out var deep))
            {
                return deep;
            }
            _deepStructs[type] = false;
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var ft = f.FieldType;
                if (!ft.IsPrimitive && !ft.IsEnum && ft != typeof(string) && (!ft.IsValueType || IsDeepStruct(ft)))
                {
                    deep = true;
                    break;
                }
            }
            return _deepStructs[type] = deep;
        }
    }
}

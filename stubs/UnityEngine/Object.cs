// Stand-in for UnityEngine.Object: names, destruction ("fake null" once destroyed), Instantiate as a deep copy, object lookup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        HideInHierarchy = 1
    }

    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        private string _name;
        internal bool destroyed;

        public virtual string name
        {
            get => _name ?? "";
            set => _name = value;
        }

        public HideFlags hideFlags { get; set; }

        public override string ToString() => $"{name} ({GetType().Name})";
        public override int GetHashCode() => _id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            var aNull = !a;
            var bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyNow(obj);

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            switch (obj)
            {
                case GameObject go:
                    go.DestroyHierarchy();
                    break;
                case Transform t:
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'.");
                    break;
                case Component c:
                    c.gameObject.RemoveComponent(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object here moves its whole root hierarchy to the kept scene, while Unity
            // only warns for a non-root object and keeps nothing; a target that is neither a
            // GameObject nor a Component is ignored, though Unity would keep it.
            if (go != null) go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);

        public static T[] FindObjectsOfType<T>() where T : Object => FindAll(typeof(T), false).Cast<T>().ToArray();

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object =>
            FindAll(typeof(T), includeInactive).Cast<T>().FirstOrDefault();

        private static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (var go in GameObject.AllLive())
            {
                if (type.IsInstanceOfType(go) && (includeInactive || go.activeInHierarchy)) yield return go;
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && (includeInactive || go.activeInHierarchy)) yield return c;
            }
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object =>
            (T)Clone(original, parent, null, null, instantiateInWorldSpace);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, position, rotation);

        private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace = true)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                var copy = (Object)CopyInstance(original, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            var root = sourceGo.CloneHierarchy(map);
            root.name = sourceGo.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && c != c.gameObject.transform)
                    CopyFields(c, (Component)pair.Value, map);

            if (parent != null) root.transform.SetParent(parent, worldSpace && position == null);
            if (position != null)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation ?? Quaternion.identity;
            }
            else if (parent == null)
            {
                root.transform.localPosition = sourceGo.transform.localPosition;
                root.transform.localRotation = sourceGo.transform.localRotation;
            }

            root.MoveToScene(parent != null ? parent.gameObject.sceneData : SceneManagement.SceneManager.CreationTarget);
            PlayerLoop.Activate(root);
            return original is Component comp ? map[comp] : root;
        }

        /// <summary>Serialized-field copy, as Unity does: public and [SerializeField] fields; references inside the copied hierarchy point at the copies.</summary>
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || !IsSerializableType(f.FieldType)) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && !f.IsLiteral &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true) ||
             f.GetCustomAttributes(true).Any(a => a.GetType().Name == "OdinSerializeAttribute"));

        /// <summary>Unity copies only fields of types it can serialize; the others keep what the copy's constructor made.</summary>
        private static bool IsSerializableType(Type type)
        {
            // Through this recursion, arrays of arrays and lists of lists or arrays pass and get
            // copied, while Unity's serializer skips such nested collections.
            if (type.IsArray) return IsSerializableType(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(type.GetGenericArguments()[0]);
            // Any dictionary passes here and is copied on Instantiate, whereas Unity's serializer
            // skips dictionaries and leaves the copy's constructor value.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return true;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) ||
                   !typeof(Delegate).IsAssignableFrom(type) && !type.IsInterface && type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null field stays null in the copy; Unity's serializer gives a plain
                // [Serializable] class field a fresh instance instead, unless it is marked
                // [SerializeReference].
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                {
                    var copy = Array.CreateInstance(array.GetType().GetElementType()!, array.Length);
                    for (var i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return copy;
                }
            }

            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type.IsPointer) return value;
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }

            if (value is IDictionary dict && type.IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in dict) copy[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return copy;
            }

            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false)) return CopyInstance(value, map);
            return value;
        }

        private static object CopyInstance(object value, Dictionary<Object, Object> map)
        {
            var type = value.GetType();
            var copy = type.IsValueType ? value : value is ScriptableObject ? ScriptableObject.CreateInstance(type)
                : TryConstruct(type) ?? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map);
            return copy;
        }

        private static object TryConstruct(Type type) =>
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(null);
    }
}

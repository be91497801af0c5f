// Stand-in for what the Unity editor leaves in a scene or prefab: serialized fields are never null. A component added
// while a scene or prefab is built gets blank placeholders in its empty serialized fields: an engine component of that
// exact type on the object itself, else one on a child named after the field (so is a GameObject or Transform), a
// blank engine asset, empty arrays, lists and strings, and new serializable objects. The builder sets the links a job
// depends on (and clears the ones that must stay empty); links to the game's own types are left to it.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        public static void Fill(Component component)
        {
            if (!(component is MonoBehaviour)) return;
            for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!Object.IsSerialized(field) || field.GetValue(component) is object value && !(value is Object o && !o)) continue;
                var filled = Blank(component, field);
                if (filled != null) field.SetValue(component, filled);
            }
        }

        private static object Blank(Component owner, FieldInfo field)
        {
            var type = field.FieldType;
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType()!, 0);
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType) return Activator.CreateInstance(type);
            if (!typeof(Object).IsAssignableFrom(type))
                return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type) : null;
            if (type.Assembly != typeof(Object).Assembly || type.IsAbstract) return null;
            if (field.GetCustomAttributes(true).Any(a => a.GetType().Name == "OwnComponentAttribute")) return owner.GetComponent(type);
            if (type == typeof(GameObject)) return Child(owner, field.Name);
            if (type == typeof(Transform)) return Child(owner, field.Name).transform;
            if (typeof(Component).IsAssignableFrom(type))
                return owner.GetComponents<Component>().FirstOrDefault(c => c.GetType() == type) ?? Child(owner, field.Name).AddComponent(type);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = field.Name;
            return asset;
        }

        private static GameObject Child(Component owner, string name)
        {
            var child = new GameObject(name);
            child.sceneData = owner.gameObject.sceneData;
            child.transform.SetParent(owner.transform, false);
            return child;
        }
    }
}

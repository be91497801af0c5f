// Stand-in for UnityEngine.GameObject: components, activation, tags and layers, lookup by tag, scene membership.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> Live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;
        internal SceneData sceneData;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneData = SceneManager.CreationTarget;
            Live.Add(this);
            transform = new Transform();
            Attach(transform);
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the assigned tag
        /// is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Scene scene => new Scene(sceneData);

        internal static IEnumerable<GameObject> AllLive() => Live.ToArray().Where(g => g && g.sceneData != null && !g.sceneData.isAsset);

        /// <summary>Drops the scene objects as a fresh start does: references kept from before read as destroyed.</summary>
        internal static void ResetAll()
        {
            foreach (var g in AllLive())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }

            Live.Clear();
        }

        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy) PlayerLoop.ActiveChanged(this, activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
                foreach (var r in required.Types)
                    if (r != null && GetComponent(r) == null && !r.IsAbstract)
                        AddComponent(r);
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (sceneData != null && (sceneData.isAsset || sceneData.isLoading)) Placeholders.Fill(component);
            PlayerLoop.ComponentAdded(component);
            return component;
        }

        private void Attach(Component component)
        {
            component.Bind(this);
            components.Add(component);
        }

        internal void RemoveComponent(Component component)
        {
            PlayerLoop.ComponentRemoved(component);
            components.Remove(component);
            component.destroyed = true;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => components.Where(c => c && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = transform; t != null; t = t.parent)
                if ((includeInactive || t.gameObject.activeInHierarchy) && t.gameObject.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToArray())
            foreach (var g in child.gameObject.Descendants(includeInactive))
                yield return g;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws; only
        /// active objects in a loaded scene are searched, as in Unity.
        /// </summary>
        public static GameObject FindWithTag(string tag) => AllLive().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        internal void MoveToScene(SceneData target)
        {
            foreach (var g in Descendants(true)) g.sceneData = target;
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map, Transform parent = null)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, _activeSelf = _activeSelf, sceneData = SceneData.Building };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Where(c => c && c != transform))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }

            foreach (var child in transform.children.ToArray()) child.gameObject.CloneHierarchy(map, copy.transform);
            return copy;
        }

        internal void DestroyHierarchy()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyHierarchy();
            foreach (var c in components.ToArray()) PlayerLoop.ComponentRemoved(c);
            transform.SetParent(null, false);
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
            Live.Remove(this);
        }
    }
}

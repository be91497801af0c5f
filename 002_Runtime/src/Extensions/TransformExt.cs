/*
 * Helpers for walking a transform hierarchy, destroying children, finding components upward and
 * destroying an object after a delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Runtime.Extensions
{
    public static class TransformExt
    {
        /// <summary>
        /// Every descendant, depth first, without the root itself.
        /// </summary>
        public static List<Transform> GatherChildrenRecursively(this Transform root)
        {
            var children = new List<Transform>();
            foreach (Transform child in root)
            {
                children.Add(child);
                // The child's subtree is appended right after the child, which gives depth-first
                // pre-order. Each level builds its own list, and that list is then copied into the
                // parent's.
                children.AddRange(child.GatherChildrenRecursively());
            }

            return children;
        }

        public static IEnumerable<Transform> FindDescendants(this Transform root, Func<Transform, bool> predicate)
        {
            // Builds the full descendant list first and then filters it, so matches come back in
            // depth-first order.
            return root.GatherChildrenRecursively().FindAll(child => predicate(child));
        }

        public static void DestroyChildNow(this Transform root)
        {
            // Counts down from the last child because DestroyImmediate removes the child from the
            // hierarchy at once, which would shift the indices if counting up.
            for (var i = root.childCount - 1; i >= 0; i--) Object.DestroyImmediate(root.GetChild(i).gameObject);
        }

        public static bool TryGetComponentFromParent<T>(this Component component, out T result)
        {
            // GetComponentInParent checks the component's own GameObject before walking up the
            // parents.
            result = component.GetComponentInParent<T>();
            return result != null;
        }

        /// <summary>
        /// Destroys the component's object after the given seconds.
        /// </summary>
        public static void DespawnTimer(this Component component, float seconds) => Object.Destroy(component.gameObject, seconds);
    }
}

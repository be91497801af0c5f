/*
 * A first-in, first-out holder of collectable items: DrawStack takes from index 0 and attachment
 * appends to the end, so items leave in the order they arrived. CollectableList adds the single
 * removal step on top of List. CollectableMono hides itself when deducted, and its
 * OrbitCollectableMono is created on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Entity.Stack
{
    /// <summary>
    /// A stack of collectable items: drawn from the bottom, attached at the top.
    /// </summary>
    public class CollectableStack
    {
        public readonly CollectableList Collectables = new CollectableList();
        public int Capacity = 10;
        public int Count => Collectables.Count;

        /// <summary>
        /// Returns null on an empty stack, because RemoveFirstItem then yields null and removes
        /// nothing.
        /// </summary>
        public CollectableMono DrawStack()
        {
            Collectables.RemoveFirstItem(out var item);
            return item;
        }

        public void AttachWithAnimation(CollectableMono[] items, float duration)
        {
            // Null entries are skipped, but duplicates are not checked, so the same item can be
            // added twice.
            foreach (var item in items)
                if (item != null) Collectables.Add(item);
        }

        public void ResetAll() => Collectables.Clear();
    }

    public class CollectableList : List<CollectableMono>
    {
        /// <summary>
        /// RemoveAt(0) shifts every later item down, so each draw costs time in proportion to the
        /// item count.
        /// </summary>
        public void RemoveFirstItem(out CollectableMono item)
        {
            // A null stored at index 0 is reported the same way as an empty list and stays where
            // it is.
            item = Count > 0 ? this[0] : null;
            if (item != null) RemoveAt(0);
        }
    }

    /// <summary>
    /// An item that can stand in a collectable stack.
    /// </summary>
    public class CollectableMono : MonoBehaviour
    {
        /// <summary>
        /// Returns the existing OrbitCollectableMono, or adds one when GetComponent finds none.
        /// </summary>
        public OrbitCollectableMono OrbitCollectableMono => GetComponent<OrbitCollectableMono>() ?? gameObject.AddComponent<OrbitCollectableMono>();

        /// <summary>
        /// Hides the item instead of destroying it.
        /// </summary>
        public void DeductFromStackAnimated() => gameObject.SetActive(false);
    }

    public class OrbitCollectableMono : MonoBehaviour
    {
        /// <summary>
        /// Destroys the whole GameObject, not just this component, at the end of the current frame.
        /// </summary>
        public void Destroy() => Object.Destroy(gameObject);
    }
}

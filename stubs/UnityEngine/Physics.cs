// Stand-in for Unity physics: colliders as world-space boxes, rigidbodies as state, and trigger messages
// (OnTriggerEnter/Stay/Exit) from bounds overlap each physics step; as in Unity, a pair needs a rigidbody on one side.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
        public Bounds bounds => WorldBounds(LocalCenter, LocalSize);
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;

        private Bounds WorldBounds(Vector3 center, Vector3 size)
        {
            var min = Vector3.one * float.MaxValue;
            var max = Vector3.one * float.MinValue;
            for (var i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                var world = transform.TransformPoint(corner);
                min = new Vector3(Mathf.Min(min.x, world.x), Mathf.Min(min.y, world.y), Mathf.Min(min.z, world.z));
                max = new Vector3(Mathf.Max(max.x, world.x), Mathf.Max(max.y, world.y), Mathf.Max(max.z, world.z));
            }

            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => Vector3.one * (radius * 2f);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalSize
        {
            get
            {
                var size = Vector3.one * (radius * 2f);
                var length = Mathf.Max(height, radius * 2f);
                if (direction == 0) size.x = length;
                else if (direction == 1) size.y = length;
                else size.z = length;
                return size;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
    }

    public static class Physics
    {
        private static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();

        static Physics() => PlayerLoop.Resetting += Touching.Clear;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal static IEnumerable<Collider> Active() =>
            GameObject.AllLive().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);

        /// <summary>One physics step: pairs that start, keep or stop overlapping get their trigger messages.</summary>
        internal static void Simulate()
        {
            var colliders = Active().Where(c => c.isTrigger || c.attachedRigidbody != null).ToArray();
            var bounds = colliders.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Length; i++)
            for (var j = i + 1; j < colliders.Length; j++)
            {
                var a = colliders[i];
                var b = colliders[j];
                if (!a.isTrigger && !b.isTrigger) continue;
                var bodyA = a.attachedRigidbody;
                var bodyB = b.attachedRigidbody;
                if (bodyA == null && bodyB == null || bodyA != null && bodyA == bodyB) continue;
                if (bounds[i].Intersects(bounds[j])) now.Add((a, b));
            }

            foreach (var pair in now) Notify(pair, Touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in Touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Notify(pair, "OnTriggerExit");
            Touching.Clear();
            Touching.UnionWith(now);
        }

        private static void Notify((Collider a, Collider b) pair, string message)
        {
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }

        private static void Send(Collider self, Collider other, string message)
        {
            if (!self || !other) return;
            PlayerLoop.SendTrigger(self.gameObject, message, other);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) PlayerLoop.SendTrigger(body.gameObject, message, other);
        }
    }
}

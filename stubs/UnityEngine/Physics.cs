// Stand-in for Unity physics: colliders as world-space boxes, rigidbodies moved by their velocity, and trigger messages
// (OnTriggerEnter/Stay/Exit, OnCollisionEnter/Stay/Exit) from bounds overlap each physics step; as in Unity, a pair needs a
// rigidbody on one side; queries (OverlapBox/OverlapSphere/BoxCastNonAlloc) test the live colliders' bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
        public Bounds bounds => WorldBounds(LocalSize);
        /// <summary>
        /// Every shape is a box centred on its object's origin, with no centre offset, and sphere
        /// and capsule tests are box tests; Unity uses each collider's true shape and centre.
        /// </summary>
        internal virtual Vector3 LocalSize => Vector3.one;

        /// <summary>The world box around the collider's local box, centred on its object.</summary>
        private Bounds WorldBounds(Vector3 size)
        {
            var min = Vector3.one * float.MaxValue;
            var max = Vector3.one * float.MinValue;
            for (var i = 0; i < 8; i++)
            {
                var corner = Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                var world = transform.TransformPoint(corner);
                min = new Vector3(Mathf.Min(min.x, world.x), Mathf.Min(min.y, world.y), Mathf.Min(min.z, world.z));
                max = new Vector3(Mathf.Max(max.x, world.x), Mathf.Max(max.y, world.y), Mathf.Max(max.z, world.z));
            }

            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        internal override Vector3 LocalSize => Vector3.one * (radius * 2f);
    }

    public class CapsuleCollider : Collider
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        [field: SerializeField] public float height { get; set; } = 2f;
        internal override Vector3 LocalSize => new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f);
    }

    public class Rigidbody : Component
    {
        [field: SerializeField] public bool isKinematic { get; set; }
        [field: SerializeField] public bool useGravity { get; set; } = true;
        /// <summary>
        /// Never read in this stub: a body with it off still takes part in overlap messages, where
        /// Unity would leave it out of collision detection.
        /// </summary>
        [field: SerializeField] public bool detectCollisions { get; set; } = true;
        [field: SerializeField] public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Kept but never applied: a step here moves bodies by velocity only, where Unity would
        /// also turn them by this.
        /// </summary>
        public Vector3 angularVelocity { get; set; }

        public Vector3 linearVelocity
        {
            get => velocity;
            set => velocity = value;
        }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>Changes the velocity as Unity would; the next physics step moves the body by it.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += force * ((mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime) / mass);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f,
            ForceMode mode = ForceMode.Force)
        {
            var offset = transform.position - explosionPosition + Vector3.up * upwardsModifier;
            var distance = offset.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            var falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(offset.normalized * (explosionForce * falloff), mode);
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    /// <summary>
    /// Always a unit box here, since LocalSize is not overridden; Unity uses the collider's mesh.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        [field: SerializeField] public float height { get; set; } = 2f;
        internal override Vector3 LocalSize => new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f);
    }

    public class PhysicMaterial : Object
    {
    }

    /// <summary>The other side of a collision: its rigidbody's object if it has one, else its collider's.</summary>
    public class Collision
    {
        internal Collision(Collider other) => gameObject = (other.attachedRigidbody != null ? (Component)other.attachedRigidbody : other).gameObject;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    /// <summary>Layer masks; layer names beyond Unity's built-in ones get the next free user layer on first use.</summary>
    public struct LayerMask
    {
        private static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        private static readonly System.Collections.Generic.List<string> UserNames = new System.Collections.Generic.List<string>();

        [SerializeField] private int m_Bits;

        public static implicit operator int(LayerMask mask) => mask.m_Bits;
        public static implicit operator LayerMask(int value) => new LayerMask { m_Bits = value };

        public static int NameToLayer(string layerName)
        {
            var index = System.Array.IndexOf(Names, layerName);
            if (index >= 0) return index;
            // Unity returns -1 for a name not set up in the project's layers; here any new name
            // takes the next user layer from 8 up to 31, and -1 comes only once all 24 are taken.
            if (!UserNames.Contains(layerName))
            {
                if (UserNames.Count == 24) return -1;
                UserNames.Add(layerName);
            }

            return 8 + UserNames.IndexOf(layerName);
        }
    }

    public static class Physics
    {
        private static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();

        static Physics() => PlayerLoop.Resetting += Touching.Clear;

        /// <summary>
        /// Read-only here, unlike Unity's settable Physics.gravity.
        /// </summary>
        public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);

        internal static IEnumerable<Collider> Active() =>
            GameObject.AllLive().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && c.gameObject.activeInHierarchy);

        private static IEnumerable<Collider> InMask(int layerMask) => Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);

        /// <summary>The world box around an oriented box, as the queries test it.</summary>
        private static Bounds Box(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            var size = Vector3.zero;
            for (var i = 0; i < 8; i++)
            {
                var corner = orientation * Vector3.Scale(halfExtents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                size = new Vector3(Mathf.Max(size.x, Mathf.Abs(corner.x)), Mathf.Max(size.y, Mathf.Abs(corner.y)), Mathf.Max(size.z, Mathf.Abs(corner.z)));
            }

            return new Bounds(center, size * 2f);
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = ~0)
        {
            var box = Box(center, halfExtents, orientation);
            // Both sides are axis-aligned boxes, so a rotated query box or a collider's box corner
            // can count as overlapping where Unity's exact shape test would not.
            return InMask(layerMask).Where(c => c.bounds.Intersects(box)).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0) =>
            InMask(layerMask).Where(c => Vector3.Distance(ClosestPoint(c.bounds, position), position) <= radius).ToArray();

        /// <summary>Sweeps the box along the direction: each collider it meets within maxDistance is a hit, nearest first.</summary>
        public static int BoxCastNonAlloc(Vector3 center, Vector3 halfExtents, Vector3 direction, RaycastHit[] results, Quaternion orientation,
            float maxDistance = float.PositiveInfinity, int layerMask = ~0)
        {
            var box = Box(center, halfExtents, orientation);
            var dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in InMask(layerMask))
            {
                var b = c.bounds;
                var grown = new Bounds(b.center, b.size + box.size);
                if (!Enter(grown, center, dir, out var distance) || distance > maxDistance) continue;
                hits.Add(new RaycastHit { collider = c, distance = distance });
            }

            var count = 0;
            // Unity leaves the order of non-alloc cast results unspecified; this sort and the drop
            // of hits beyond results.Length are this stub's own.
            foreach (var hit in hits.OrderBy(h => h.distance).Take(results.Length)) results[count++] = hit;
            return count;
        }

        private static Vector3 ClosestPoint(Bounds b, Vector3 p) =>
            new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));

        /// <summary>Where a ray from origin along dir enters the box (0 if it starts inside).</summary>
        private static bool Enter(Bounds b, Vector3 origin, Vector3 dir, out float distance)
        {
            float near = 0f, far = float.PositiveInfinity;
            distance = 0f;
            for (var axis = 0; axis < 3; axis++)
            {
                var o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                var d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
                var min = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
                var max = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < min || o > max) return false;
                    continue;
                }

                var t1 = (min - o) / d;
                var t2 = (max - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return false;
            }

            distance = near;
            return true;
        }

        /// <summary>One physics step: pairs that start, keep or stop overlapping get their trigger messages, or their
        /// collision messages when neither is a trigger and one has a non-kinematic rigidbody.</summary>
        internal static void Simulate()
        {
            // A body that physics drives moves by its velocity; there is no ground here, so no gravity.
            foreach (var body in GameObject.AllLive().SelectMany(g => g.GetComponents<Rigidbody>()))
                if (!body.isKinematic && body.velocity != Vector3.zero && body.gameObject.activeInHierarchy)
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
            var colliders = Active().ToArray();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            var bounds = colliders.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Length; i++)
            for (var j = i + 1; j < colliders.Length; j++)
            {
                var a = colliders[i];
                var b = colliders[j];
                var bodyA = bodies[i];
                var bodyB = bodies[j];
                if (bodyA == null && bodyB == null || bodyA != null && bodyA == bodyB) continue;
                if (!a.isTrigger && !b.isTrigger && (bodyA == null || bodyA.isKinematic) && (bodyB == null || bodyB.isKinematic)) continue;
                if (bounds[i].Intersects(bounds[j])) now.Add((a, b));
            }

            foreach (var pair in now) Notify(pair, Touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in Touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Notify(pair, "Exit");
            Touching.Clear();
            Touching.UnionWith(now);
        }

        private static void Notify((Collider a, Collider b) pair, string phase)
        {
            var message = (pair.a.isTrigger || pair.b.isTrigger ? "OnTrigger" : "OnCollision") + phase;
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }

        private static void Send(Collider self, Collider other, string message)
        {
            if (!self || !other) return;
            var value = message.StartsWith("OnCollision") ? new Collision(other) : (object)other;
            PlayerLoop.Send(self.gameObject, message, value);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) PlayerLoop.Send(body.gameObject, message, value);
        }
    }
}

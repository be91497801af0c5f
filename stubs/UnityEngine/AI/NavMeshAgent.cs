// Stand-in for UnityEngine.AI.NavMeshAgent: no navigation mesh; an agent moves straight to its destination at its speed,
// or, with no path, at the velocity its owner sets; it keeps to the level's flat ground (y = 0) unless a parent carries it.
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 _destination;

        [field: SerializeField] public float speed { get; set; } = 3.5f;
        [field: SerializeField] public float stoppingDistance { get; set; }
        [field: SerializeField] public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public bool isOnNavMesh => isActiveAndEnabled;
        public Vector3 velocity { get; set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, _destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        internal static void StepAll(float deltaTime)
        {
            foreach (var agent in GameObject.AllLive().SelectMany(g => g.GetComponents<NavMeshAgent>()).Where(a => a.gameObject.activeInHierarchy).ToArray())
                agent.Step(deltaTime);
        }

        private void Step(float deltaTime)
        {
            if (!enabled) return;
            // The navigation mesh is the level's flat ground: an agent put above it, and carried by no parent, is
            // back on it.
            if (transform.parent == null && transform.position.y != 0f) transform.position = Vector3.Scale(transform.position, new Vector3(1f, 0f, 1f));
            if (!hasPath || isStopped)
            {
                // Without a path the agent moves at the velocity its owner sets.
                transform.position += velocity * deltaTime;
                return;
            }

            var position = transform.position;
            var offset = _destination - position;
            if (offset.magnitude <= Mathf.Max(stoppingDistance, 0.001f))
            {
                velocity = Vector3.zero;
                return;
            }

            var next = Vector3.MoveTowards(position, _destination, speed * deltaTime);
            velocity = (next - position) / deltaTime;
            transform.position = next;
            if (updateRotation && new Vector3(offset.x, 0f, offset.z).sqrMagnitude > 1e-6f)
                transform.rotation = Quaternion.LookRotation(new Vector3(offset.x, 0f, offset.z));
        }
    }
}

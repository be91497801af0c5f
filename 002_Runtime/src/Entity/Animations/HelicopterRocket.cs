using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Rocket that flies toward a target and reports its start and its hit to a listener.
    /// </summary>
    public class HelicopterRocket : MonoBehaviour
    {
        // Fields
        private IRocketHitListener _rocketHitListener; // 0x18
        [SerializeField] private ParticleSystem _particleSystem; // 0x20
        /// <summary>
        /// Layers the rocket can hit.
        /// </summary>
        public LayerMask layerMask; // 0x28
        /// <summary>
        /// The launcher point the rocket is fired from.
        /// </summary>
        public Transform rocketFireTransformer;
        private Vector3 _target; // 0x2C
        private Vector3 _dir; // 0x38
        /// <summary>
        /// Update does nothing until Fire has set this flag.
        /// </summary>
        private bool _hasFired; // 0x44
        /// <summary>
        /// When set, the flight direction gets a random spread, so the rocket does not fly in a
        /// perfectly straight line to the target.
        /// </summary>
        private bool _randomizeDirection; // 0x45
        private float _speed; // 0x48
        private float _fireTime; // 0x4C

        // RVA: 0xAFC1F4 Offset: 0xAFC1F4 VA: 0xAFC1F4
        private void OnDisable() => _hasFired = false;

        // RVA: 0xAFC1FC Offset: 0xAFC1FC VA: 0xAFC1FC
        public void Fire(Vector3 start, Vector3 targetPoint, float speed, bool randomizeDirection)
        {
            transform.position = start;
            _target = targetPoint;
            _speed = speed;
            _randomizeDirection = randomizeDirection;
            _dir = (targetPoint - start).normalized;
            if (randomizeDirection) _dir = (_dir + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f))).normalized;
            _fireTime = Time.time;
            _hasFired = true;
            _particleSystem.Play();
            _rocketHitListener?.OnRocketStartFire();
        }

        // RVA: 0xAFC350 Offset: 0xAFC350 VA: 0xAFC350
        private void Awake() => _rocketHitListener = GetComponentInParent<IRocketHitListener>();

        // RVA: 0xAFC3AC Offset: 0xAFC3AC VA: 0xAFC3AC
        private void Update()
        {
            if (!_hasFired) return;
            var step = _speed * Time.deltaTime;
            // Flies along its direction until it reaches the target's distance, then reports the hit.
            if (Vector3.Dot(_target - transform.position, _dir) > step)
            {
                transform.position += _dir * step;
                return;
            }

            _hasFired = false;
            _particleSystem.Stop();
            _rocketHitListener?.OnRocketHit(transform.position);
        }

        // Nested Types

        public interface IRocketHitListener
        {
            /// <summary>
            /// Receives the world point where the rocket hit.
            /// </summary>
            void OnRocketHit(Vector3 point);
            void OnRocketStartFire();
        }
    }
}

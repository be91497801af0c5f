/*
 * Flies a rocket in a straight line toward a target at a fixed speed, with its particles playing
 * in flight. A listener on the rocket or a parent is notified at launch and on arrival.
 */
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class HelicopterRocket : MonoBehaviour
    {
        private IRocketHitListener _rocketHitListener;
        [SerializeField] private ParticleSystem _particleSystem;
        public LayerMask layerMask;
        /// <summary>
        /// The launcher point the rocket is fired from.
        /// </summary>
        public Transform rocketFireTransformer;
        private Vector3 _target;
        private Vector3 _dir;
        private bool _hasFired;
        private bool _randomizeDirection;
        private float _speed;
        private float _fireTime;

        /// <summary>
        /// Clearing the flag keeps a disabled rocket from resuming its flight when it is
        /// re-enabled.
        /// </summary>
        private void OnDisable() => _hasFired = false;

        public void Fire(Vector3 start, Vector3 targetPoint, float speed, bool randomizeDirection)
        {
            transform.position = start;
            _target = targetPoint;
            _speed = speed;
            _randomizeDirection = randomizeDirection;
            _dir = (targetPoint - start).normalized;
            // Each axis is nudged by up to 0.1 before renormalizing, so the path can pass beside
            // the target rather than through it.
            if (randomizeDirection) _dir = (_dir + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f))).normalized;
            _fireTime = Time.time;
            _hasFired = true;
            _particleSystem.Play();
            _rocketHitListener?.OnRocketStartFire();
        }

        /// <summary>
        /// The listener is optional; with none found, both notifications are skipped.
        /// </summary>
        private void Awake() => _rocketHitListener = GetComponentInParent<IRocketHitListener>();

        private void Update()
        {
            if (!_hasFired) return;
            // The dot product is the distance left along the flight direction. Example: speed 20
            // and deltaTime 0.02 give a step of 0.4, so with 0.3 left the rocket stops there. A
            // start equal to the target gives a zero direction and a hit on the first update.
            var step = _speed * Time.deltaTime;
            // Flies along its direction until it reaches the target's distance, then reports the hit.
            if (Vector3.Dot(_target - transform.position, _dir) > step)
            {
                transform.position += _dir * step;
                return;
            }

            // The hit is reported at the current position, not snapped onto the target.
            _hasFired = false;
            _particleSystem.Stop();
            _rocketHitListener?.OnRocketHit(transform.position);
        }

        public interface IRocketHitListener
        {
            void OnRocketHit(Vector3 point);
            void OnRocketStartFire();
        }
    }
}

using UnityEngine;
using UnityEngine.Serialization;

namespace Runtime.Entity.Animations.Tank
{
    public class TankMechanism : MonoBehaviour
    {
        public Transform aimAt;
        public float  turretAngularSpeed;
        [SerializeField] private Transform turret;
        public Transform projectileMuzzle;
        public Transform projectileShellSpawner;
        private Vector3 _lookDirection;
        /// <summary>
        /// Seconds the cannon reloads after a shell (the unit's attackCoolDown), and when the last one left.
        /// </summary>
        public float attackCoolDown;
        public float lastFireTime;

        public bool isAimed
        {
            get
            {
                // With no target, the turret counts as aimed.
                if (aimAt == null) return true;
                var aimTargetDir = (aimAt.position - turret.position).normalized;
                // Compares full world rotations, so roll against world up also counts toward the 1
                // degree limit.
                return Quaternion.Angle(turret.rotation, Quaternion.LookRotation(aimTargetDir)) < 1;
            }
        }

        public bool canFire => isAimed && Time.time >= lastFireTime + attackCoolDown;

        public void TargetLookRotation(Vector3 direction) => _lookDirection = direction;

        /// <summary>
        /// Turns the turret toward aimAt, or the last look direction, at turretAngularSpeed.
        /// </summary>
        private void Update()
        {
            var direction = aimAt ? aimAt.position - turret.position : _lookDirection;
            if (direction == Vector3.zero) return;
            var target = Quaternion.LookRotation(direction);
            var angle = Quaternion.Angle(turret.rotation, target);
            turret.rotation = Quaternion.Slerp(turret.rotation, target, angle <= 0f ? 1f : Mathf.Min(1f, turretAngularSpeed * Time.deltaTime / angle));
        }
    }
}

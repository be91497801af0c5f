/*
 * Drives a jeep mount through a vehicle controller and animates two shooter soldiers for it. The
 * targeting hooks turn both soldiers toward the aim point, toggle their aiming flag, and play idle
 * or shoot clips. While the jeep has a driver, Update leaves aim mode once the driver stops
 * moving. When two jeeps collide, both stop dead, and this one then tweens its speed back up over
 * two seconds.
 */
using DG.Tweening;
using Runtime.Entity.Controls;
using Runtime.Manager;
using UnityEngine;

namespace Runtime.Entity.Mounts
{
    public class JeepMount : BasePlayerMount
    {
        private float _awakeSpeed;
        private Tween _slowDownTween;

        public float speed;
        [SerializeField] private Animator shooterSoldierLeft;
        [SerializeField] private Animator shooterSoldierRight;
        [SerializeField] private VehicleController _vehicleController;

        private static readonly int Idle = Animator.StringToHash("idle");
        private static readonly int IsAiming = Animator.StringToHash("isAiming");
        private static readonly int Shoot = Animator.StringToHash("shoot");

        protected override void Awake()
        {
            base.Awake();
            // Stores the inspector speed from startup, which the tween after a crash restores.
            _awakeSpeed = speed;
        }


        public override void Move(Vector3 direction)
        {
            // The direction is normalized, so how far the stick is tilted does not scale the
            // vector passed on; only speed does.
            _vehicleController.Motion(direction.normalized, speed);
        }
        private void OnDisable()
        {
            // Stops a running speed tween so it no longer writes speed while the jeep is disabled.
            _slowDownTween?.Kill();
        }

        protected override void Update()
        {
            base.Update();
            
            
            if (!hasDriver) return;
            // Aim mode is dropped whenever the driver's action state is anything but MOVING.
            if (currentDriver.actionState != ActionState.MOVING && CameraManager.instance.aimMode)
            {
                CameraManager.instance.ChangeAimMode(false);
            }
        }

        protected override void AimAt(Vector3 point)
        {
            shooterSoldierLeft.transform.LookAt(point);
            shooterSoldierRight.transform.LookAt(point);
        }

        protected override void NoTarget()
        {
            shooterSoldierLeft.SetBool(IsAiming, false);
            shooterSoldierRight.SetBool(IsAiming, false);
            shooterSoldierLeft.Play(Idle);
            shooterSoldierRight.Play(Idle);
        }

        protected override void NewTarget()
        {
            shooterSoldierLeft.SetBool(IsAiming, true);
            shooterSoldierRight.SetBool(IsAiming, true);
        }

        protected override void OnFired()
        {
            shooterSoldierLeft.Play(Shoot);
            shooterSoldierRight.Play(Shoot);
        }

        private void OnCollisionEnter(Collision other)
        {
            if (other.transform.TryGetComponent(out JeepMount mount))
            {
                // Both jeeps stop at the moment of impact.
                speed = 0;
                mount.speed = 0;
                _slowDownTween?.Kill();
                // Over 2 seconds speed goes from 0 back to the Awake speed. Killing the previous tween
                // keeps two tweens from fighting over speed.
                _slowDownTween = DOTween.To(value => speed = value, 0, _awakeSpeed, 2);
            }
        }
    }
}

/*
 * Moves a motorcycle mount by passing the raw direction and its speed to the vehicle controller.
 * Unlike the jeep, it does not normalize the direction. Its aiming and firing hooks are all empty,
 * so it never aims or shoots.
 */
using Runtime.Entity.Controls;
using Runtime.Manager;
using UnityEngine;

namespace Runtime.Entity.Mounts
{
    public class MotorcycleMount : BasePlayerMount
    {
        public float speed;

        [SerializeField] private VehicleController _vehicleController;

        public override void Move(Vector3 direction)
        {
            _vehicleController.Motion(direction, speed);
        }

        protected override void Update()
        {
            base.Update();
        }

        protected override void AimAt(Vector3 point)
        {
        }

        protected override void NoTarget()
        {
        }

        protected override void NewTarget()
        {
        }

        protected override void OnFired()
        {
        }
    }
}

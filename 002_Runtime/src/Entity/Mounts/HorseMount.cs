using LanlerelAnimations;
using LanlerelAnimations.Controller;
using UnityEngine;

namespace Runtime.Entity.Mounts
{
    /// <summary>
    /// Horse mount; movement goes to the Lanlerel MAnimal controller, and the aiming and firing
    /// hooks do nothing.
    /// </summary>
    public class HorseMount : BasePlayerMount
    {
        [SerializeField] MAnimal animal;
        public override void Move(Vector3 direction)
        {
            animal.Move(direction);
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

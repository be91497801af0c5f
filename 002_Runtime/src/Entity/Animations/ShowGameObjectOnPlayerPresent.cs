/*
 * Shows a target object while a player vehicle's collider is inside this trigger and hides it
 * again when that collider leaves.
 */
using Runtime.Entity.Controls;
using Runtime.Extensions;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class ShowGameObjectOnPlayerPresent : MonoBehaviour
    {
        public GameObject targetObject;

        private void OnTriggerEnter(Collider other)
        {
            // Searches parents so a hit on any child collider of a vehicle still resolves to its
            // controller.
            var vehicle = other.GetComponentInParent<VehicleController>();
           
            // Colliders with no vehicle, or with a non-player vehicle, are ignored.
            if (vehicle == null || !vehicle.IsPlayer())
                return;
            
            targetObject.SetActive(true);
        }

        private void OnTriggerExit(Collider other)
        {
            var vehicle = other.GetComponentInParent<VehicleController>();

            if (vehicle == null || !vehicle.IsPlayer())
                return;
            
            targetObject.SetActive(false);
        }
    }
}

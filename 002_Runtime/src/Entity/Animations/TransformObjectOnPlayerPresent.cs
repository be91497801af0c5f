/*
 * Tweens a target object between two reference poses as a player vehicle enters or leaves this
 * trigger. Entering moves it toward presentTransform and leaving moves it toward
 * nonPresentTransform. Both use the same duration and ease.
 */
using DG.Tweening;
using Runtime.Entity.Controls;
using Runtime.Extensions;
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class TransformObjectOnPlayerPresent : MonoBehaviour
    {
        public GameObject targetObject;
        public float duration;
        public Ease ease;
        public Transform presentTransform;
        public Transform nonPresentTransform;

        private void OnTriggerEnter(Collider other)
        {
            // Searches parents so hits on child colliders resolve to the vehicle; non-player
            // vehicles and plain colliders are ignored.
            var vehicle = other.GetComponentInParent<VehicleController>();
           
            if (vehicle == null || !vehicle.IsPlayer())
                return;
            
            // Position follows the reference's world position, but rotation and scale copy the
            // reference's local values onto the target's local values. Those match only when both
            // objects share an equivalent parent space.
            targetObject.transform.DOMove(presentTransform.position, duration).SetEase(ease);
            targetObject.transform.DOLocalRotateQuaternion(presentTransform.localRotation, duration).SetEase(ease);
            targetObject.transform.DOScale(presentTransform.localScale, duration).SetEase(ease);
        }

        private void OnTriggerExit(Collider other)
        {
            var vehicle = other.GetComponentInParent<VehicleController>();

            if (vehicle == null || !vehicle.IsPlayer())
                return;
            
            // Starts the return tweens without stopping the enter tweens first, so quickly leaving
            // after entering starts a second set of tweens on the same transform.
            targetObject.transform.DOMove(nonPresentTransform.position, duration).SetEase(ease);
            targetObject.transform.DOLocalRotateQuaternion(nonPresentTransform.localRotation, duration).SetEase(ease);
            targetObject.transform.DOScale(nonPresentTransform.localScale, duration).SetEase(ease);
        }
    }
}

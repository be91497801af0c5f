/*
 * Deactivates the target object when any collider enters this trigger and reactivates it on each
 * exit.
 */
using UnityEngine;

namespace Runtime.Entity.Animations
{
    public class HideGameObjectOnPlayerPresent : MonoBehaviour
    {
        public GameObject targetObject;

        private void OnTriggerEnter(Collider other) => targetObject.SetActive(false);

        private void OnTriggerExit(Collider other) => targetObject.SetActive(true);
    }
}

using UnityEngine;

namespace Runtime.Entity.Animations
{
    /// <summary>
    /// Shows or hides targetObject when a collider enters or leaves this trigger.
    /// </summary>
    public class HideGameObjectOnPlayerPresent : MonoBehaviour
    {
        // Fields
        public GameObject targetObject; // 0x18

        // RVA: 0xAFE2B8 Offset: 0xAFE2B8 VA: 0xAFE2B8
        private void OnTriggerEnter(Collider other) => targetObject.SetActive(false);

        // RVA: 0xAFE348 Offset: 0xAFE348 VA: 0xAFE348
        private void OnTriggerExit(Collider other) => targetObject.SetActive(true);
    }
}

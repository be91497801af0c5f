using Cinemachine;
using UnityEngine;

namespace Runtime.Entity.Specials {
    /// <summary>
    /// Holds the nuke's dedicated camera and the radius of its blast.
    /// </summary>
    public class NukeBomb : MonoBehaviour{
        public CinemachineVirtualCamera bombCamera;
        public float nukeRadius;

        /// <summary>
        /// The bomb is spent once it has gone off.
        /// </summary>
        public void Explode() => gameObject.SetActive(false);
    }
}

using System.Collections;
using Runtime.SceneView;
using UnityEngine;

namespace Runtime.Entity
{
    public class LoadMainScene : MonoBehaviour
    {
        /// <summary>
        /// Finishes on its first step without loading anything.
        /// </summary>
        public IEnumerator Start()
        {
            yield break;
        }
    }
}

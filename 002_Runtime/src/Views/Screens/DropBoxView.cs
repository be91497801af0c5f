using System.Collections;
using UnityEngine;

namespace Runtime.Views.Screens
{
    public enum CharacterBoxType
    {
        Rewarded
    }

    /// <summary>
    /// The drop-box buttons of the special item screen.
    /// </summary>
    public class DropBoxView : MonoBehaviour
    {
        /// <summary>
        /// The box opening; it ends at once.
        /// </summary>
        public IEnumerator DropBoxOpening(CharacterBoxType boxType)
        {
            yield break;
        }
    }
}

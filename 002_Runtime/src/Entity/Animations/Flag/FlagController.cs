using UnityEngine;

namespace Runtime.Entity.Animations.Flag
{
    /// <summary>
    /// Controls a flag unit; the tutorial stops its floating chop while it shows the flag.
    /// </summary>
    public class FlagController : MonoBehaviour
    {
        public bool tutorialChopFloatingEnabled = true;
    }
}

using UnityEngine;

namespace Runtime.Context
{
    /// <summary>
    /// Root object of the level scene: creates LevelContext.
    /// </summary>
    public class LevelContextRoot : MonoBehaviour
    {
        private void Awake() => new LevelContext().Start(this);
    }
}

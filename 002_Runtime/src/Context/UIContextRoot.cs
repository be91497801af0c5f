using UnityEngine;

namespace Runtime.Context
{
    /// <summary>
    /// Root object of the UI scene: creates UIContext.
    /// </summary>
    public class UIContextRoot : MonoBehaviour
    {
        private void Awake() => new UIContext().Start(this);
    }
}

// Stand-in for UnityEngine.Animations.Rigging: the rig component, as a placeholder.
namespace UnityEngine.Animations.Rigging
{
    public class Rig : MonoBehaviour
    {
    }
}

using UnityEngine;

namespace LanlerelAnimations.Controller.AI
{
    /// <summary>
    /// A state of the animal AI brain.
    /// </summary>
    public class MAIState : ScriptableObject
    {
    }

    /// <summary>
    /// A decision the AI brain takes between two states.
    /// </summary>
    public class MAIDecision : ScriptableObject
    {
    }
}

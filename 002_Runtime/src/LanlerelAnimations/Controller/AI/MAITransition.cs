/*
 * Serializable record pairing a decision with a state for true and another for false.
 */
using UnityEngine;


namespace LanlerelAnimations.Controller.AI
{
    [System.Serializable]
    public class MAITransition
    {
        public MAIDecision decision;
        public MAIState trueState;
        public MAIState falseState;
    }
}

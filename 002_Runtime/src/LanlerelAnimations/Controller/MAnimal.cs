using System;
using UnityEngine;

namespace LanlerelAnimations.Controller
{
    /// <summary>
    /// The animal a rider controls; Move walks it along the given direction at its speed.
    /// </summary>
    public class MAnimal : MonoBehaviour
    {
        public float speed = 5f;

        public void Move(Vector3 move)
        {
            transform.position += move * (speed * Time.deltaTime);
        }
    }

    [Serializable]
    public class StateID : ScriptableObject
    {
    }

    [Serializable]
    public class StanceID : ScriptableObject
    {
    }

    public enum AbilityStatus
    {
        Idle,
        PlayOneTime,
        Charged
    }

    public enum AffectStates
    {
        None,
        Inclusive,
        Exclusive
    }
}

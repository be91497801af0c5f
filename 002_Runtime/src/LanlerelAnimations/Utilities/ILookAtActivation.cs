/*
 * Contract to enable, disable or reset something, keyed by an integer priority layer.
 */
using UnityEngine;

namespace LanlerelAnimations.Utilities
{
    public interface ILookAtActivation
    {
        void EnableByPriority(int layer);
        void DisableByPriority(int layer);
        void ResetByPriority(int layer);

    }
}

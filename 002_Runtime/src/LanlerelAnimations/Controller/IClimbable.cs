/*
 * Contract exposing a settable Automatic flag and a read-only climb Collider.
 */
using UnityEngine;

namespace LanlerelAnimations.Controller
{
    public interface IClimbable
    {
        bool Automatic { get; set; }
        Collider ClimbCollider { get; }
    }
}

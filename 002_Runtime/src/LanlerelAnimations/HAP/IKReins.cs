/*
 * MonoBehaviour whose only member is a description string marked with HelpBoxAttribute.
 */
using UnityEngine;

namespace LanlerelAnimations.HAP
{
    public class IKReins : MonoBehaviour
    {
        [HelpBoxAttribute] public string desc;

    }
}

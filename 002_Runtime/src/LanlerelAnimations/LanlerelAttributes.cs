using System;
using UnityEngine;

namespace LanlerelAnimations
{
    /// <summary>
    /// Marks a field whose asset can be created from the Inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CreateScriptableAssetAttribute : PropertyAttribute
    {
    }

    /// <summary>
    /// Shows a string field as a help box in the Inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HelpBoxAttribute : PropertyAttribute
    {
    }
}

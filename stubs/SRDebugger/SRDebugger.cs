// Stand-in for SRDebugger: the Category attribute that groups an options container's entries, and the panel's list
// of registered option containers (no panel is drawn; the host presses and sets their options).
using System;
using System.Collections.Generic;

namespace SRDebugger
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field)]
    public sealed class CategoryAttribute : Attribute
    {
        public CategoryAttribute(string category)
        {
        }
    }
}

public sealed class SRDebug
{
    public static SRDebug Instance { get; private set; } = new SRDebug();

    static SRDebug() => UnityEngine.PlayerLoop.Resetting += () => Instance = new SRDebug();

    /// <summary>The option containers registered, whose public members are the panel's entries.</summary>
    public List<object> OptionContainers { get; } = new List<object>();

    public void AddOptionContainer(object container) => OptionContainers.Add(container);

    public void RemoveOptionContainer(object container) => OptionContainers.Remove(container);
}

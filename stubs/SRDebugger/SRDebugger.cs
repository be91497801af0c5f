// Stand-in for SRDebugger: the Category attribute that groups an options container's entries; no debug panel.
using System;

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

/*
 * Field-only Unity PropertyAttribute that carries a displayName string for a drawer.
 */
using System;
using UnityEngine;


namespace NorreFen.Helper
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DisplayNameAttribute : PropertyAttribute
    {
        public readonly string displayName;
    }
}

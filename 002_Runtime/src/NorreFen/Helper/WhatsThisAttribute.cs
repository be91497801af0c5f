/*
 * Field-only Unity PropertyAttribute that carries a message string for a drawer.
 */
using System;
using UnityEngine;


namespace NorreFen.Helper
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class WhatsThisAttribute : PropertyAttribute
    {
        public readonly string message;
    }
}

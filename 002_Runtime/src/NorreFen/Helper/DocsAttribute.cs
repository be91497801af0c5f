/*
 * Field-only Unity PropertyAttribute that carries a text string for a drawer.
 */
using System;
using UnityEngine;


namespace NorreFen.Helper
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DocsAttribute : PropertyAttribute
    {
        public readonly string text;
    }
}

/*
 * Unity property attribute that carries a Type and a findAutomatically flag for a property drawer.
 */
using System;
using UnityEngine;

namespace GarnoDor.Attributes
{
    public class OwnComponentAttribute : PropertyAttribute
    {
        public Type type;
        public bool findAutomatically;
    }
}

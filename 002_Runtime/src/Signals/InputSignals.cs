/*
 * Carries joystick axis input to listeners as a single Vector2 signal.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Runtime.Signals
{
    public class InputSignals
    {
        
        public readonly Signal<Vector2> OnJoystickAxis = new Signal<Vector2>();

    }
}

// Stand-in for the on-screen joystick asset (global namespace Joystick): its direction is the host's "axis X Y" input.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector2 Direction => new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
}

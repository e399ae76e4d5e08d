// Stand-in for the on-screen joystick plugin (the touch sticks /Canvas/Game/JoystickL and JoystickR): Position is the
// stick's offset, -1..1 on each axis and zero when untouched; a test sets it as a touch would.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 Position;
}

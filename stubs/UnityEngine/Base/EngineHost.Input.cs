// Stand-in for the Unity engine (headless, no rendering): the host's input hooks of the player loop (axes held, one-frame key presses).
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Holds an input axis (e.g. "Horizontal") at value until changed.</summary>
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		/// <summary>Presses a key or button ("Space", "JoystickButton0", "joystick button 0", "Mouse0", "Jump") for one frame:
		/// GetKey/GetKeyDown are true during the next frame, GetKeyUp during the frame after.</summary>
		public static void PressKey(string name) { Input.down.Add(Input.Norm(name)); }
		public static void ClearInput() { Input.mousePosition = Vector3.zero; Input.axes.Clear(); Input.down.Clear(); Input.up.Clear(); restoreCamera = null; }
		static partial void EndOfFrameInput()
		{
			Input.up = Input.down;
			Input.down = new HashSet<string>();
			restoreCamera?.Invoke();
			restoreCamera = null;
		}
	}
}

// Stand-in for the Unity engine (headless, no rendering): Input (axes, keys, mouse buttons) as held by the host, KeyCode, Gyroscope.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		// Key names lower-cased without spaces: "joystick button 0" == JoystickButton0, "space" == Space, "mouse0" == mouse button 0.
		internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		internal static string Norm(string name) => name.Replace(" ", "").ToLowerInvariant();
		/// <summary>
		/// An unset axis reads 0; Unity throws for an undefined axis.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		/// <summary>
		/// True only the frame after a press, like GetKeyDown; in Unity GetKey stays true while
		/// held.
		/// </summary>
		public static bool GetKey(string name) => down.Contains(Norm(name));
		public static bool GetKeyDown(string name) => down.Contains(Norm(name));
		public static bool GetKeyUp(string name) => up.Contains(Norm(name));
		public static bool GetKey(KeyCode key) => GetKey(key.ToString());
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
		public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);
		public static Vector3 mousePosition { get; internal set; }
		public static Gyroscope gyro { get; } = new Gyroscope();
	}

	public class Gyroscope { public bool enabled { get; set; } }

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0, Mouse1, Mouse2,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}
}

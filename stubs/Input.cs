// Stand-in for the Unity engine (Input): not Unity's code. The console host sets this frame's keys,
// mouse button 0 and touches; they are cleared at the end of the frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static int mouse; // 1 pressed this frame, 2 held, 3 released this frame
		static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get; private set; }
		public static bool anyKey { get { return held.Count > 0 || mouse == 1 || mouse == 2; } }
		public static bool anyKeyDown { get { return down.Count > 0 || mouse == 1; } }
		public static string inputString { get; private set; } = "";
		public static int touchCount { get { return touches.Count; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse == 1; }
		public static bool GetMouseButton(int button) { return button == 0 && (mouse == 1 || mouse == 2); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouse == 3; }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>For the host: a key goes down this frame (pressed) or up (released).</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
			{
				down.Add(key); held.Add(key);
				if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) inputString += (char)key;
			}
			else { held.Remove(key); up.Add(key); }
		}

		/// <summary>For the host: mouse button 0 (or, on a touch platform, a finger) goes down or up at a screen point.</summary>
		public static void SetPointer(Vector3 screen, bool pressed)
		{
			mousePosition = screen;
			mouse = pressed ? 1 : 3;
			touches.Add(new Touch { phase = pressed ? TouchPhase.Began : TouchPhase.Ended, position = screen });
		}

		internal static void Clear()
		{
			down.Clear(); up.Clear(); touches.Clear();
			inputString = "";
			if (mouse == 1) mouse = 2; else if (mouse == 3) mouse = 0;
		}
	}
}

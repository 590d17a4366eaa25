// Stand-in for Unity's Input (UnityEngine): the mouse, touches and keys as EngineHost sets them.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		internal static Vector3 mouse;
		internal static bool[] buttons = new bool[3];
		internal static Touch[] touchList = new Touch[0];
		// Keys released since the last frame began, and those released for this frame.
		internal static HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition {
			get { return mouse; }
		}

		public static bool GetMouseButton(int button) {
			return buttons[button];
		}

		public static Touch[] touches {
			get { return (Touch[])touchList.Clone(); }
		}

		public static bool GetKeyUp(KeyCode key) {
			return keysUp.Contains(key);
		}

		internal static void Reset() {
			mouse = Vector3.zero;
			buttons = new bool[3];
			touchList = new Touch[0];
			released.Clear();
			keysUp.Clear();
		}
	}
}

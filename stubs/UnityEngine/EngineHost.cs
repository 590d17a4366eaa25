// Stand-in for what Unity itself and the device do (UnityEngine; not Unity API): the host builds scenes, runs frames and
// feeds input through this class, and every line the engine prints goes through Print.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class EngineHost {
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static Action<string> Output = Console.WriteLine;
		public static float FrameTime = 1f / 60f;

		// Set by Application.Quit.
		public static bool QuitRequested { get; internal set; }

		public static void Print(string line) {
			Output(line);
		}

		// Application.LoadLevel(name) runs build at the end of the frame, after the old scene is gone.
		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		public static void Frame() {
			PlayerLoop.Frame();
		}

		public static void Frames(int n) {
			for (int i = 0; i < n; i++)
				Frame();
		}

		// Destroys every object at once and starts over: time, input, screen, device, FrameTime and QuitRequested as at
		// first. Registered scenes and Output stay.
		public static void Reset() {
			PlayerLoop.Reset();
			Input.Reset();
			Screen.Reset();
			SystemInfo.Reset();
			FrameTime = 1f / 60f;
			QuitRequested = false;
		}

		public static void SetMousePosition(Vector3 position) {
			Input.mouse = position;
		}

		public static void SetMouseButton(int button, bool down) {
			Input.buttons[button] = down;
		}

		// The touches stay until changed.
		public static void SetTouches(params Touch[] touches) {
			Input.touchList = (Touch[])touches.Clone();
		}

		// Input.GetKeyUp(key) is true during the next frame only.
		public static void ReleaseKey(KeyCode key) {
			Input.released.Add(key);
		}

		public static void SetScreen(int width, int height, float dpi) {
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
		}

		public static void SetDeviceType(DeviceType type) {
			SystemInfo.deviceType = type;
		}

		public static void SetDeviceModel(string model) {
			SystemInfo.deviceModel = model;
		}
	}
}

// Stand-in for Unity's Time (UnityEngine): game time, advanced by each EngineHost.Frame.
namespace UnityEngine {
	public static class Time {
		internal static double now;
		internal static float frameDelta;
		internal static bool inFixedStep;

		public static float time {
			get { return (float)now; }
		}

		// Inside FixedUpdate, the fixed step.
		public static float deltaTime {
			get { return inFixedStep ? fixedDeltaTime : frameDelta; }
		}

		public static float fixedDeltaTime {
			get { return 0.02f; }
		}

		public static int frameCount { get; internal set; }
	}
}

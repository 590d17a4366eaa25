// Stand-in for Unity's Debug (UnityEngine): the log prints a line; debug lines have nowhere to be drawn.
namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			EngineHost.Print("log: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogError(object message) {
			Log(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) {
		}
	}
}

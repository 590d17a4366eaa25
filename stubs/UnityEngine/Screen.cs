// Stand-in for Unity's Screen (UnityEngine): the screen EngineHost.SetScreen describes, 1024 × 768 at 160 dpi at first.
namespace UnityEngine {
	public static class Screen {
		static Screen() {
			Reset();
		}

		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static float dpi { get; internal set; }

		internal static void Reset() {
			width = 1024;
			height = 768;
			dpi = 160f;
		}
	}
}

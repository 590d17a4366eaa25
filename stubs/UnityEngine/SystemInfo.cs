// Stand-in for Unity's SystemInfo (UnityEngine): the device EngineHost says the game runs on, a desktop PC at first.
namespace UnityEngine {
	public static class SystemInfo {
		static SystemInfo() {
			Reset();
		}

		public static DeviceType deviceType { get; internal set; }
		public static string deviceModel { get; internal set; }

		internal static void Reset() {
			deviceType = DeviceType.Desktop;
			deviceModel = "PC";
		}
	}
}

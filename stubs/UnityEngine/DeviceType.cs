// Stand-in for Unity's DeviceType (UnityEngine).
namespace UnityEngine {
	public enum DeviceType {
		Unknown,
		Handheld,
		Console,
		Desktop
	}
}

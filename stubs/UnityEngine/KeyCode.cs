// Stand-in for Unity's KeyCode (UnityEngine): the keys the game and the host use, with the engine's values.
namespace UnityEngine {
	public enum KeyCode {
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		Menu = 319
	}
}

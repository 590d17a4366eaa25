// Stand-in for Unity's Application (UnityEngine): level loads (done at the end of the frame by the player loop) and Quit.
namespace UnityEngine {
	public static class Application {
		public static void LoadLevel(string name) {
			PlayerLoop.Load(name, false);
		}

		public static void LoadLevelAdditive(string name) {
			PlayerLoop.Load(name, true);
		}

		public static void Quit() {
			EngineHost.Print("quit");
			EngineHost.QuitRequested = true;
		}
	}
}

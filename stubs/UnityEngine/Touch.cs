// Stand-in for Unity's Touch (UnityEngine): one finger on the screen; the host makes them for EngineHost.SetTouches.
namespace UnityEngine {
	public struct Touch {
		public Touch(int fingerId, TouchPhase phase, Vector2 position) : this() {
			this.fingerId = fingerId;
			this.phase = phase;
			this.position = position;
		}

		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}
}

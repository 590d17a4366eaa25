// Stand-in for Unity's TrailRenderer (UnityEngine): a renderer leaving a trail behind its object.
namespace UnityEngine {
	public class TrailRenderer : Renderer {
		public float startWidth = 1f;
	}
}

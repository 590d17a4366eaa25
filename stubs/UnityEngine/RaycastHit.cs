// Stand-in for Unity's RaycastHit (UnityEngine): what a physics query hit; Physics and Collider fill it in.
namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}
}

// Stand-in for Unity's MeshRenderer (UnityEngine): the renderer that draws its MeshFilter's mesh.
namespace UnityEngine {
	public class MeshRenderer : Renderer {
	}
}

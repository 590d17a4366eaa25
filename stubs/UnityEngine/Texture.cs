// Stand-in for Unity's Texture (UnityEngine): the base of textures, with their size in pixels.
namespace UnityEngine {
	public class Texture : Object {
		public int width;
		public int height;
	}
}

// Stand-in for Unity's Texture2D (UnityEngine): a 2D image of the given size (no pixel data here).
namespace UnityEngine {
	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}
}

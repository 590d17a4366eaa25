// Stand-in for Unity's Resources (UnityEngine): the game's art is not here, so a texture asked for is a blank placeholder
// named after its path; other asset types are not found.
using System;

namespace UnityEngine {
	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			if (!systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
				return null;
			Texture2D texture = new Texture2D(1, 1);
			texture.name = path;
			return texture;
		}
	}
}

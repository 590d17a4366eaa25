// Stand-in for Unity's Shader (UnityEngine): a named shader with its render queue, and the property name ids.
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();

		// 2000 is Unity's Geometry queue.
		public int renderQueue = 2000;

		// There are no shader assets here: a name gives the one shader of that name.
		public static Shader Find(string name) {
			Shader shader;
			if (!shaders.TryGetValue(name, out shader)) {
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}

		// The same name always gives the same id.
		public static int PropertyToID(string name) {
			int id;
			if (!propertyIds.TryGetValue(name, out id)) {
				id = propertyIds.Count + 1;
				propertyIds[name] = id;
			}
			return id;
		}
	}
}

// Stand-in for Unity's Material (UnityEngine): a shader with its property values.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Shader shader;
		/// <summary>
		/// In this stub mainTexture is a plain field, kept apart from the property list below. In
		/// Unity it reads and writes the shader's main texture property, "_MainTex" by default.
		/// </summary>
		public Texture mainTexture;
		int queue = -1;
		// Property values by id; floats, colours and vectors are all kept as Vector4.
		List<int> ids = new List<int>();
		List<Vector4> values = new List<Vector4>();

		public Material(Shader shader) {
			this.shader = shader;
		}

		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			queue = source.queue;
			ids = new List<int>(source.ids);
			values = new List<Vector4>(source.values);
		}

		// The shader's queue unless set on the material.
		public int renderQueue {
			get { return queue >= 0 ? queue : (shader != null ? shader.renderQueue : 2000); }
			set { queue = value; }
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		void Set(int id, Vector4 value) {
			int i = ids.IndexOf(id);
			if (i < 0) {
				ids.Add(id);
				values.Add(value);
			} else {
				values[i] = value;
			}
		}

		Vector4 Get(int id) {
			int i = ids.IndexOf(id);
			return i < 0 ? new Vector4() : values[i];
		}

		public void SetFloat(int nameID, float value) { Set(nameID, new Vector4(value, 0f, 0f, 0f)); }
		public void SetFloat(string propertyName, float value) { SetFloat(Shader.PropertyToID(propertyName), value); }
		public void SetColor(int nameID, Color color) { Set(nameID, new Vector4(color.r, color.g, color.b, color.a)); }
		public void SetColor(string propertyName, Color color) { SetColor(Shader.PropertyToID(propertyName), color); }
		public void SetVector(int nameID, Vector4 vector) { Set(nameID, vector); }
		public void SetVector(string propertyName, Vector4 vector) { SetVector(Shader.PropertyToID(propertyName), vector); }


		public Color GetColor(int nameID) {
			Vector4 v = Get(nameID);
			return new Color(v.x, v.y, v.z, v.w);
		}

		public Color GetColor(string propertyName) { return GetColor(Shader.PropertyToID(propertyName)); }
	}
}

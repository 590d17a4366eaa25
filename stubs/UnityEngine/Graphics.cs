// Stand-in for Unity's Graphics (UnityEngine): DrawMesh records the draw in this frame's list, which the host may read.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Graphics {
		static readonly List<(Mesh mesh, Matrix4x4 matrix, Material material, int layer)> draws = new List<(Mesh, Matrix4x4, Material, int)>();
		static int drawFrame = -1;

		// The draws made during the current frame.
		public static List<(Mesh mesh, Matrix4x4 matrix, Material material, int layer)> DrawsThisFrame {
			get {
				if (drawFrame != Time.frameCount) {
					draws.Clear();
					drawFrame = Time.frameCount;
				}
				return draws;
			}
		}

		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) {
			DrawsThisFrame.Add((mesh, matrix, material, layer));
		}
	}
}

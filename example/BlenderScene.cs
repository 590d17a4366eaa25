using UnityEngine;

/// <summary>
/// Stands in for the blender tool scene.
/// </summary>
public static class BlenderScene
{
	public static void Build()
	{
		GameObject root = Art.Object("Blender", null, Vector3.zero);
		root.AddComponent<ToolRootController>().ToolType = ToolType.Blender;
	}
}

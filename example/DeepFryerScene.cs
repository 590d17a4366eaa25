using UnityEngine;

/// <summary>
/// Stands in for the deep-fryer tool scene.
/// </summary>
public static class DeepFryerScene
{
	public static void Build()
	{
		GameObject root = Art.Object("DeepFryer", null, Vector3.zero);
		root.AddComponent<ToolRootController>().ToolType = ToolType.DeepFrier;
	}
}

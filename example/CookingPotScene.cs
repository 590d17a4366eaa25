using UnityEngine;

/// <summary>
/// Stands in for the cooking-pot tool scene.
/// </summary>
public static class CookingPotScene
{
	public static void Build()
	{
		GameObject root = Art.Object("CookingPot", null, Vector3.zero);
		root.AddComponent<ToolRootController>().ToolType = ToolType.CookingPot;
	}
}

using UnityEngine;

/// <summary>
/// Stands in for the frying-pan tool scene.
/// </summary>
public static class FryingPanScene
{
	public static void Build()
	{
		GameObject root = Art.Object("FryingPan", null, Vector3.zero);
		root.AddComponent<ToolRootController>().ToolType = ToolType.FryingPan;
	}
}

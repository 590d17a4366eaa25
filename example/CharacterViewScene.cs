using UnityEngine;

/// <summary>
/// Stands in for the character view, the tool the kitchen starts with.
/// </summary>
public static class CharacterViewScene
{
	public static void Build()
	{
		GameObject root = Art.Object("CharacterView", null, Vector3.zero);
		root.AddComponent<ToolRootController>().ToolType = ToolType.CharacterView;
		CharacterViewController view = root.AddComponent<CharacterViewController>();
		view.Background = Art.Quad("Background", root.transform, new Vector3(0, 0, 20), new Vector3(30, 20, 1), false).transform;
		view.Character = Art.Quad("Character", root.transform, new Vector3(0, 0, 8), new Vector3(3, 4, 1), false).transform;
	}
}

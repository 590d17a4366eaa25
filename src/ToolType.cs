/// <summary>
/// The scene a tool root belongs to: the character view or one of the tools ToolLoader loads.
/// </summary>
public enum ToolType {
	CharacterView,
	FryingPan,
	DeepFrier,
	CookingPot,
	Blender,
	Oven,
	Bowl,
	CuttingBoard,
	Microwave
}

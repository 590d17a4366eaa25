/// <summary>
/// The ways a tool cooks food. FRYING is first: the frying pan never sets its CookingEffect.
/// </summary>
public enum ToolEffect {
	FRYING,
	BOILING,
	DEEP_FRYING
}

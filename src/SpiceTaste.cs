/// <summary>
/// Tastes the tray's spice items give to food and drinks.
/// </summary>
public enum SpiceTaste {
	SALT,
	LEMON
}

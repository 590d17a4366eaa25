/// <summary>
/// Collision layer numbers; no member has the value zero.
/// </summary>
public enum Box2DCollisionLayers {
	food = 1,
	wall = 2,
	plate = 3,
	container = 4,
	juicer = 5,
	metal = 6,
}

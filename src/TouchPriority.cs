/// <summary>
/// Priorities for SimplyTouch.AddTouchDelegate; higher values are served first.
/// </summary>
public static class TouchPriority {
	public const int GUI = 40;
	public const int TRAY_ITEMS = 30;
	public const int SHELVES = 20;
	public const int FOOD = 10;
	public const int LAST = 0;
}

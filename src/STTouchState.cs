/// <summary>
/// A touch is pressed for one update, held while it stays down and released when it lifts.
/// </summary>
public enum STTouchState {
	Press,
	Hold,
	Release
}

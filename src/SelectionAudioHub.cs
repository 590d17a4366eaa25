using UnityEngine;

/// <summary>
/// Sound effects of the title and character selection scene, assigned in the inspector.
/// </summary>
public class SelectionAudioHub : SingleBehaviour<SelectionAudioHub> {
	public SAEffect PlayButton;
	public SAEffect BackButton;
}

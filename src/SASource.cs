using UnityEngine;

/// <summary>
/// Handle of one playing loop: its AudioSource and the last frame a PlayLoop call kept it on.
/// </summary>
public class SASource {
	public AudioSource Audio;
	public int LastFrame;

	public SASource(AudioSource audio) {
		Audio = audio;
	}
}

using UnityEngine;

/// <summary>
/// A looping sound, played through SimplyAudio.PlayLoop.
/// </summary>
public class SALoop : MonoBehaviour {
	public float BaseVolume = 1f;
	public AudioClip Clip;
}

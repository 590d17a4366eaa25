using UnityEngine;

/// <summary>
/// A one-shot sound, played through SimplyAudio.PlayEffect.
/// </summary>
public class SAEffect : MonoBehaviour {
	public float BaseVolume = 1f;
	public AudioClip Clip;
}

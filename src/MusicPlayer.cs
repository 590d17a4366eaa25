using System.Collections;
using UnityEngine;

/// <summary>
/// Plays one of its tracks over and over; SwitchTrack goes on to the next one.
/// </summary>
public class MusicPlayer : SingleBehaviour<MusicPlayer> {
	public AudioClip[] Tracks;
	public float Volume = 1f;
	public float FadeTime = 1f;

	private AudioSource source;
	private int track;

	void Start() {
		source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
		Play();
	}

	public void SwitchTrack() {
		track = (track + 1) % Tracks.Length;
		Play();
	}

	public void FadeOut() {
		StopAllCoroutines();
		StartCoroutine(FadeOutCO());
	}

	private void Play() {
		StopAllCoroutines();
		source.clip = Tracks[track];
		source.volume = Volume;
		source.Play();
	}

	IEnumerator FadeOutCO() {
		while(source.volume > 0) {
			source.volume = Mathf.MoveTowards(source.volume, 0, Volume / FadeTime * Time.deltaTime);
			yield return null;
		}
		source.Stop();
	}
}

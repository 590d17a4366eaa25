using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays effects and loops through AudioSources on child objects. A loop keeps playing only while
/// PlayLoop is called for it every frame.
/// </summary>
public class SimplyAudio : SingleBehaviour<SimplyAudio> {
	private List<AudioSource> effects = new List<AudioSource>();
	private List<SASource> loops = new List<SASource>();

	/// <summary>
	/// Plays at volume times the effect's base volume; a negative pitch means the normal pitch, 1.
	/// </summary>
	public void PlayEffect(SAEffect effect, float volume = 1f, float pitch = -1f) {
		if(!effect) return;
		AudioSource source = null;
		foreach(AudioSource s in effects) {
			if(!s.isPlaying) {
				source = s;
				break;
			}
		}
		if(source == null) {
			source = NewSource("Effect");
			effects.Add(source);
		}
		source.clip = effect.Clip;
		source.volume = volume * effect.BaseVolume;
		source.pitch = pitch < 0 ? 1f : pitch;
		source.Play();
	}

	public void StopAllEffects() {
		foreach(AudioSource s in effects) {
			if(s.isPlaying)
				s.Stop();
		}
	}

	/// <summary>
	/// Starts the loop at its base volume on the first call, then keeps it playing as it is.
	/// </summary>
	public SASource PlayLoop(SALoop loop, SASource source) {
		if(!loop) return source;
		if(source == null) {
			source = new SASource(NewSource("Loop"));
			source.Audio.loop = true;
			source.Audio.volume = loop.BaseVolume;
			loops.Add(source);
		}
		source.LastFrame = Time.frameCount;
		if(!source.Audio.isPlaying) {
			source.Audio.clip = loop.Clip;
			source.Audio.Play();
		}
		return source;
	}

	public SASource PlayLoop(SALoop loop, SASource source, float volume, float pitch = 1f) {
		source = PlayLoop(loop, source);
		if(source != null) {
			source.Audio.volume = volume;
			source.Audio.pitch = pitch;
		}
		return source;
	}

	/// <summary>
	/// Without a volume the loop keeps the volume and pitch it has, as in PlayLoop(loop, source).
	/// </summary>
	public SASource PlayLoop(SALoop loop, SASource source, Vector3 position, float volume = -1f, float pitch = 1f) {
		source = volume < 0 ? PlayLoop(loop, source) : PlayLoop(loop, source, volume, pitch);
		if(source != null)
			source.Audio.transform.position = position;
		return source;
	}

	void Start() {
		StartCoroutine(StopUncalledLoops());
	}

	/// <summary>
	/// Runs at the end of each frame, so a loop called from any LateUpdate counts for that frame.
	/// </summary>
	IEnumerator StopUncalledLoops() {
		while(true) {
			yield return new WaitForEndOfFrame();
			foreach(SASource source in loops) {
				if(source.LastFrame != Time.frameCount && source.Audio.isPlaying)
					source.Audio.Stop();
			}
		}
	}

	private AudioSource NewSource(string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = transform;
		child.transform.localPosition = Vector3.zero;
		return child.AddComponent<AudioSource>();
	}
}

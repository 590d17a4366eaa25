// Stand-in for Unity's Animation (UnityEngine): plays its clips by name; time runs each frame and a clip stops at its end.
// Clip events passed are sent to the object.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animation : Behaviour {
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationClip> clips = new List<AnimationClip>();
		List<string> clipNames = new List<string>();
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] bool started;

		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (states.TryGetValue(name, out state))
					return state;
				int i = clipNames.IndexOf(name);
				AnimationClip found = i >= 0 ? clips[i] : (clip != null && clip.name == name ? clip : null);
				if (found == null)
					return null;
				state = new AnimationState { name = name, clip = found };
				states[name] = state;
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName) {
			clips.Add(clip);
			clipNames.Add(newName);
		}

		public bool isPlaying {
			get {
				foreach (AnimationState state in states.Values) {
					if (state.playing)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name) {
			AnimationState state;
			return states.TryGetValue(name, out state) && state.playing;
		}

		public bool Play() {
			return clip != null && Play(clip.name);
		}

		// Plays the named clip, stopping the others.
		public bool Play(string animation) {
			started = true;
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState other in states.Values) {
				if (other != state)
					Stop(other);
			}
			state.playing = true;
			return true;
		}

		// Stopping also rewinds, as in Unity.
		public void Stop() {
			foreach (AnimationState state in states.Values)
				Stop(state);
		}

		public void Stop(string name) {
			AnimationState state;
			if (states.TryGetValue(name, out state))
				Stop(state);
		}

		static void Stop(AnimationState state) {
			state.playing = false;
			state.time = 0f;
		}

		internal override void EngineUpdate() {
			if (!started) {
				started = true;
				if (playAutomatically)
					Play();
			}
			foreach (AnimationState state in new List<AnimationState>(states.Values)) {
				if (!state.playing)
					continue;
				float from = state.time;
				state.time += Time.deltaTime * state.speed;
				if (state.time >= state.length)
					state.time = state.length;
				SendEvents(state, from);
				if (state.time >= state.length)
					Stop(state);
			}
		}

		// Sends each event whose time was passed in [from, state.time), and at the end of the clip the ones at its end.
		void SendEvents(AnimationState state, float from) {
			float to = state.time;
			foreach (AnimationEvent evt in state.clip.events) {
				if (from <= evt.time && (evt.time < to || to >= state.length))
					SendMessage(evt.functionName);
			}
		}
	}
}

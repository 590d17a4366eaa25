// Stand-in for Unity's AnimationClip (UnityEngine): a named span of animation time, with its events. It moves nothing here.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationClip : Object {
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) {
			events.Add(evt);
		}
	}
}

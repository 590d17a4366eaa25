using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The juicer: a tap on its button mixes for MixingTime, while FoodScaner turns the food up to
/// MixLimit into juice.
/// </summary>
public class JuicerController : SingleBehaviour<JuicerController> {
	public enum State { Idle, Mixing }

	[HideInInspector]
	public State state = State.Idle;
	public Transform MixLimit;
	public float MixingTime = 3f;

	private float mixingLeft;
	private STTouch touch;

	void Start() {
		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.LAST);
	}

	void OnDestroy() {
		if(SingleBehaviour<SimplyTouch>.Instance != null)
			SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
	}

	void OnTouch(List<STTouch> touches) {
		if(touch == null) {
			touch = SimplyTouch.FilterTouch(touches, STTouchState.Press, HitsButton);
			if(touch != null)
				touch.Used = true;
		} else if(touch.State == STTouchState.Release) {
			touch = null;
			SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.JuicerButton);
			state = State.Mixing;
			mixingLeft = MixingTime;
		}
	}

	bool HitsButton(STTouch t) {
		RaycastHit hit;
		return collider.Raycast(t.ToRay(), out hit, Mathf.Infinity);
	}

	void Update() {
		if(state != State.Mixing) return;
		mixingLeft -= Time.deltaTime;
		if(mixingLeft <= 0)
			state = State.Idle;
	}
}

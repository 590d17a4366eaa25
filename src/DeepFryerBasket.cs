using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The deep fryer's basket, placed at the bottom in the oil: a tap lifts it out or lowers it back,
/// and it eases to that height.
/// </summary>
public class DeepFryerBasket : SingleBehaviour<DeepFryerBasket> {
	public float LiftHeight = 2f;
	public float LerpSpeed = 5f;

	[HideInInspector]
	public bool StateUp;
	/// <summary>
	/// 0 at the bottom, more negative as the basket rises.
	/// </summary>
	[HideInInspector]
	public float GroundOffset;

	private Transform trans;
	private Vector3 downPos;
	private STTouch touch;

	void Start() {
		trans = transform;
		downPos = trans.localPosition;
		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.LAST);
	}

	void OnDestroy() {
		if(SingleBehaviour<SimplyTouch>.Instance != null)
			SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
	}

	void OnTouch(List<STTouch> touches) {
		if(touch == null) {
			touch = SimplyTouch.FilterTouch(touches, STTouchState.Press, HitsBasket);
			if(touch != null) {
				touch.Used = true;
				SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.TouchDeepFryerBasket);
			}
		} else if(touch.State == STTouchState.Release) {
			touch = null;
			StateUp = !StateUp;
			SingleBehaviour<SimplyAudio>.Instance.PlayEffect(StateUp ? SingleBehaviour<GameAudioHub>.Instance.LiftDeepFryerBasket : SingleBehaviour<GameAudioHub>.Instance.LowerDeepFryerBasket);
			SingleBehaviour<DeepFryerController>.Instance.SwitchState(!StateUp);
		}
	}

	bool HitsBasket(STTouch t) {
		RaycastHit hit;
		return collider.Raycast(t.ToRay(), out hit, Mathf.Infinity);
	}

	void Update() {
		Vector3 target = downPos;
		if(StateUp)
			target.y += LiftHeight;
		trans.localPosition = Vector3.Lerp(trans.localPosition, target, LerpSpeed * Time.deltaTime);
		GroundOffset = downPos.y - trans.localPosition.y;
	}
}

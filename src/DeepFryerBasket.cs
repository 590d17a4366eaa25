using UnityEngine;

/// <summary>
/// The deep fryer's basket, placed at the bottom in the oil: a tap lifts it out or lowers it back,
/// and it eases to that height.
/// </summary>
[RequireComponent (typeof(STColliderButton))]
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

	void Start() {
		trans = transform;
		downPos = trans.localPosition;
		STColliderButton button = GetComponent<STColliderButton>();
		button.OnSTColliderButtonPress += OnPress;
		button.OnSTColliderButtonRelease += OnRelease;
		button.Enable();
	}

	void OnPress(STColliderButton button, STTouch touch) {
		SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.TouchDeepFryerBasket);
	}

	void OnRelease(STColliderButton button, STTouch touch) {
		StateUp = !StateUp;
		SingleBehaviour<SimplyAudio>.Instance.PlayEffect(StateUp ? SingleBehaviour<GameAudioHub>.Instance.LiftDeepFryerBasket : SingleBehaviour<GameAudioHub>.Instance.LowerDeepFryerBasket);
		SingleBehaviour<DeepFryerController>.Instance.SwitchState(!StateUp);
	}

	void Update() {
		Vector3 target = downPos;
		if(StateUp)
			target.y += LiftHeight;
		trans.localPosition = Vector3.Lerp(trans.localPosition, target, LerpSpeed * Time.deltaTime);
		GroundOffset = downPos.y - trans.localPosition.y;
	}
}

using UnityEngine;

/// <summary>
/// The juicer: a tap on its button mixes for MixingTime, while FoodScaner turns the food up to
/// MixLimit into juice.
/// </summary>
[RequireComponent (typeof(STColliderButton))]
public class JuicerController : SingleBehaviour<JuicerController> {
	public enum State { Idle, Mixing }

	[HideInInspector]
	public State state = State.Idle;
	public Transform MixLimit;
	public float MixingTime = 3f;

	private float mixingLeft;

	void Start() {
		STColliderButton button = GetComponent<STColliderButton>();
		button.OnSTColliderButtonRelease += OnRelease;
		button.Enable();
	}

	void OnRelease(STColliderButton button, STTouch touch) {
		SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.JuicerButton);
		state = State.Mixing;
		mixingLeft = MixingTime;
	}

	void Update() {
		if(state != State.Mixing) return;
		mixingLeft -= Time.deltaTime;
		if(mixingLeft <= 0)
			state = State.Idle;
	}
}

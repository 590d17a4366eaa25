using UnityEngine;

/// <summary>
/// Bubbles in the frying pan: pushed along as the pan reacts to a touch or a hit, easing back to
/// rest.
/// </summary>
public class PanBubbles : MonoBehaviour {
	// Offset per unit of the pan's reaction speed.
	public float MovementScale = 0.01f;
	public float LerpSpeed = 5f;

	private Transform trans;
	private Vector3 orgPos;
	private FryingPanController pan;

	void Start() {
		trans = transform;
		orgPos = trans.localPosition;
		pan = SingleBehaviour<FryingPanController>.Instance;
	}

	void Update() {
		Vector3 target = orgPos + (Vector3)pan.CollisionReactionMovement * MovementScale;
		trans.localPosition = Vector3.Lerp(trans.localPosition, target, LerpSpeed * Time.deltaTime);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shelf of the tool that a tap slides open or closed, unless it is locked.
/// </summary>
public class ShelfController : SingleBehaviour<ShelfController> {
	public delegate void ShelfDelegate();
	public event ShelfDelegate OnShelfOpen;
	public event ShelfDelegate OnShelfClose;

	// From the closed position (where the shelf is placed) to the open one.
	public Vector3 OpenOffset = new Vector3(0f, -2f, 0f);
	public float LerpSpeed = 8f;
	public bool locked;

	[HideInInspector]
	public bool IsClosed = true;

	private Transform trans;
	private Vector3 closedPos;
	private STTouch touch;

	void Start() {
		trans = transform;
		closedPos = trans.localPosition;
		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.SHELVES);
	}

	void OnDestroy() {
		if(SingleBehaviour<SimplyTouch>.Instance != null)
			SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
	}

	void OnTouch(List<STTouch> touches) {
		if(touch == null) {
			if(locked) return;
			touch = SimplyTouch.FilterTouch(touches, STTouchState.Press, HitsShelf);
			if(touch != null)
				touch.Used = true;
		} else if(touch.State == STTouchState.Release) {
			touch = null;
			IsClosed = !IsClosed;
			if(IsClosed) {
				SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.ShelfClose);
				if(OnShelfClose != null)
					OnShelfClose();
			} else {
				SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.ShelfOpen);
				if(OnShelfOpen != null)
					OnShelfOpen();
			}
		}
	}

	bool HitsShelf(STTouch t) {
		RaycastHit hit;
		return collider.Raycast(t.ToRay(), out hit, Mathf.Infinity);
	}

	void Update() {
		Vector3 target = IsClosed ? closedPos : closedPos + OpenOffset;
		trans.localPosition = Vector3.Lerp(trans.localPosition, target, LerpSpeed * Time.deltaTime);
	}
}

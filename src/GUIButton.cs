using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Takes a fresh press on its collider and calls OnRelease when that touch lifts over it, or
/// anywhere when AllowDragOut is set.
/// </summary>
public abstract class GUIButton : MonoBehaviour {
	public bool AllowDragOut;
	protected bool LockTouch;
	protected STTouch touch;
	protected Vector3 orgTouchPos;

	protected virtual void Start() {
		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.GUI);
	}

	void OnDisable() {
		if(SingleBehaviour<SimplyTouch>.Instance != null)
			SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
	}

	void OnTouch(List<STTouch> touches) {
		if(touch == null) {
			if(LockTouch) return;
			touch = SimplyTouch.FilterTouch(touches, STTouchState.Press, TouchFilter);
			if(touch != null) {
				touch.Used = true;
				orgTouchPos = touch.ScreenPositionAtDepthOnPlane(0);
			}
		} else if(touch.State == STTouchState.Release) {
			STTouch released = touch;
			touch = null;
			if(AllowDragOut || TouchFilter(released))
				OnRelease();
		}
	}

	protected bool TouchFilter(STTouch t) {
		RaycastHit hit;
		return collider.Raycast(t.ToRay(), out hit, Mathf.Infinity);
	}

	protected abstract void OnRelease();
}

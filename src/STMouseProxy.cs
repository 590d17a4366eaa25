/*
 * Feeds the mouse into SimplyTouch as touches. Update polls the left and right buttons and drives
 * a per-button cycle of Release, Press, Hold and Release from Input.GetMouseButton. It clamps the
 * position to the screen and submits a touch only when its state or position changed. The return
 * value tells the dispatcher whether anything was submitted this frame, and the same STTouch
 * objects are reused for the proxy's lifetime.
 */
using UnityEngine;

public class STMouseProxy : SimplyTouch.TouchProxy {
	private STTouch mouseTouch1;	//!<	LMB touch
	private STTouch mouseTouch2;	//!<	RMB touch
	private STTouch mouseTouch3; 	//!<    MMB touch
	private STTouch holdTouch;
	
	private Vector3 holdPos;
	/// <summary>
	/// Taken at construction, so the dispatcher's Instance must already be set when the proxy is
	/// built.
	/// </summary>
	private SimplyTouch st;
	
	public STMouseProxy() {
		st = SimplyTouch.Instance;
		mouseTouch1 = new STTouch();
		mouseTouch2 = new STTouch();
		mouseTouch3 = new STTouch();
		holdTouch = new STTouch();
	}
	
	public bool Update()
	{
		
		bool result = processTouch (ref this.mouseTouch1, Input.GetMouseButton(0), Input.mousePosition);
		// Both buttons are polled every call; the result is true if either one submitted.
		if(processTouch (ref this.mouseTouch2, Input.GetMouseButton(1), Input.mousePosition)) result = true;
		
		return result;
	}
	
	private bool processTouch(ref STTouch mouseTouch, bool isDown, Vector2 pos) {
		STTouchState oldState = mouseTouch.State;
		Vector2 oldPos = mouseTouch.Position;
		
		
		switch (mouseTouch.State) {
		case STTouchState.Press:
			mouseTouch.State = (isDown ? STTouchState.Hold : STTouchState.Release);
			break;
		case STTouchState.Hold:
			mouseTouch.State = (isDown ? STTouchState.Hold : STTouchState.Release);
			break;
		case STTouchState.Release:
			mouseTouch.State = (isDown ? STTouchState.Press : STTouchState.Release);
			// A new press starts with UserData and Used cleared, so a capture from an earlier
			// press does not carry over.
			if(mouseTouch.State == STTouchState.Press) {
				mouseTouch.UserData = null;
				mouseTouch.Used = false;
			}
			break;
		default: break;
		}
		
		if (isDown) {
			// StartPosition is recorded only on the press frame.
			if(mouseTouch.State == STTouchState.Press) {
				mouseTouch.StartPosition.x = Mathf.Clamp(pos.x,0,Screen.width);
				mouseTouch.StartPosition.y = Mathf.Clamp(pos.y,0,Screen.height);
			}
			mouseTouch.Position.x = Mathf.Clamp(pos.x,0,Screen.width);
			mouseTouch.Position.y = Mathf.Clamp(pos.y,0,Screen.height);
			// Counts frames held, including the press frame: a button down for three frames reads
			// 1, 2, 3, and it drops to 0 on the release frame.
			mouseTouch.FramesDown += 1;
		} else {
			mouseTouch.FramesDown = 0;
		}
		
		// A released, unmoved mouse submits nothing, and neither does a held button that does not
		// move, so listeners hear of a Hold only when the pointer moves.
		if(oldState != mouseTouch.State || oldPos != mouseTouch.Position) {
			st.SubmitTouch(mouseTouch);
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Only sets states and submits nothing; if a button is still down, the next Update turns it
	/// into a fresh Press.
	/// </summary>
	public void ReleaseAllTouches() {
		mouseTouch1.State = STTouchState.Release;
		mouseTouch2.State = STTouchState.Release;
		mouseTouch3.State = STTouchState.Release;
	}
}

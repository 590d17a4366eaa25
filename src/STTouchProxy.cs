/*
 * Feeds device touches into SimplyTouch. It keeps a pool of preallocated STTouch objects and a
 * list of live ones keyed by finger id. Update maps each Input.touches phase to Press, Hold or
 * Release and submits the touch. Finished touches go back to the pool only after the loop, so a
 * touch released this frame still holds its final state when listeners read it. Began events that
 * arrive while the pool is empty are skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class STTouchProxy : SimplyTouch.TouchProxy {
	
	private Stack<STTouch> touchPool;
	private List<STTouch> touchList;
	private SimplyTouch st;
	
	public STTouchProxy() {
		st = SimplyTouch.Instance;
		touchPool = new Stack<STTouch>();
		touchList = new List<STTouch>();
		// 100 touches are preallocated, so at most 100 can be live at once.
		for (int i = 0; i < 100; i++) {
			touchPool.Push(new STTouch());
		}
	}
	
	public bool Update() {
		bool result = false;
		int index = 0;
		List<STTouch> killList = null;
		foreach (Touch touch in Input.touches) {
			index++;
			STTouch usedTouch = null;
			switch(touch.phase) {
				case TouchPhase.Began:
					//allocate a new stouch for this touch event
					if(touchPool.Count == 0)
						continue;
					
					usedTouch = touchPool.Pop();
					if(usedTouch == null)
						continue;
					touchList.Add(usedTouch);
					// The finger id is the key GetTouchById uses to find this touch on later
					// frames.
					usedTouch.Index = touch.fingerId;
					usedTouch.State = STTouchState.Press;
					usedTouch.UserData = null;
					usedTouch.FramesDown = 0;
					usedTouch.Used = false;
					usedTouch.StartPosition = touch.position;
					
					// Submitted before Position is set below; listeners run only after this Update
					// returns, so they see the new position.
					st.SubmitTouch(usedTouch);
					result = true;
					break;
				case TouchPhase.Stationary:
				case TouchPhase.Moved:
					usedTouch = GetTouchById(touch.fingerId);
					// Movement of a finger with no live touch, such as one skipped when the pool
					// was empty, is ignored.
					if(usedTouch == null) continue;
					// Stationary fingers are also submitted as Hold on every frame, unlike the
					// mouse proxy, which submits only on change.
					usedTouch.State = STTouchState.Hold;
					usedTouch.FramesDown += 1;
					st.SubmitTouch(usedTouch);
					result = true;
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					usedTouch = GetTouchById(touch.fingerId);
					if(usedTouch == null) continue;
					usedTouch.State = STTouchState.Release;
					
					st.SubmitTouch(usedTouch);
					//free new stouch for this touch event
					
					touchList.Remove(usedTouch);
					// Pooling is deferred until after the loop so a Began later in this frame
					// cannot reuse and overwrite the touch before listeners see its Release.
					if(killList == null)
						killList = new List<STTouch>();
					killList.Add(usedTouch);
					result = true;
					break;
				default:
					break;
			}
			if(usedTouch == null) continue;
			
			if(usedTouch.Position != touch.position) {
				result = true;
			}

			usedTouch.Position = touch.position;		
		}
		
		//push all the done touches for deletion
		if(killList != null) {
			foreach(STTouch touch in killList) {
				this.touchPool.Push(touch);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Linear search of the live touches; returns null when the finger has none.
	/// </summary>
	private STTouch GetTouchById(int index) {
		foreach(STTouch touch in touchList) {
			if(touch.Index == index)
				return touch;
		}
		return null;
	}
	
	/// <summary>
	/// Marks live touches released and pools them without submitting; SimplyTouch.ReleaseAll then
	/// sends listeners an empty list.
	/// </summary>
	public void ReleaseAllTouches() {
		foreach (STTouch touch in touchList) {
			touch.State = STTouchState.Release;
			this.touchPool.Push(touch);
		}
		touchList.Clear();
	}
}

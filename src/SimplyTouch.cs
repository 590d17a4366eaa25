/*
 * Central touch dispatcher, reached through SingleBehaviour's static Instance. Two end-of-frame
 * waits after Start, it creates an input proxy: touch when ForceTouchMode is set, otherwise mouse
 * on desktop or touch on handheld devices. Each Update starts a fresh activeTouch list that
 * proxies fill through SubmitTouch, and once a proxy reports a change the listeners get that list
 * in descending priority. The FilterTouch helpers pick touches from such a list. Deactivate and
 * application pause release all touches and send the listeners an empty list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SimplyTouch : SingleBehaviour<SimplyTouch> {
	public interface TouchProxy {
		bool Update();
		void ReleaseAllTouches();
	}
	public delegate void OnTouchDelegate( List<STTouch> touches);
	public delegate bool TouchCondition( STTouch touch );
	struct TouchDelegate {
		public OnTouchDelegate Delegate;
		public int Priority;
		
		public TouchDelegate(OnTouchDelegate dg, int priority){
			this.Delegate = dg;
			this.Priority = priority;
		}
	}
	private List<TouchProxy> proxies;
	/// <summary>
	/// Touches submitted this frame; replaced by a new list in every Update.
	/// </summary>
	private List<STTouch> activeTouch;
	/// <summary>
	/// Kept sorted by descending Priority; List.Sort is not stable, so equal priorities have no
	/// fixed order.
	/// </summary>
	private List<TouchDelegate> touchDelegates;
	public  Camera MainCamera;
	public bool ForceTouchMode = false;
	private bool started = false;
	/// <summary>
	/// running can be cleared and set again, while started only becomes true once, when the proxies
	/// are created.
	/// </summary>
	private bool running = false;
	
	void Awake () {
		this.proxies = new List<TouchProxy>();
		this.activeTouch = new List<STTouch>();
		this.touchDelegates = new List<TouchDelegate>();
	}
	
	void Start() {
		this.StartCoroutine(StartLater());
	}

	public List<STTouch> GetLastActiveTouch() {
		return this.activeTouch;
	}

	/// <summary>
	/// Update does nothing until this coroutine has passed two end-of-frame waits and created the
	/// proxies.
	/// </summary>
	IEnumerator StartLater() {

		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		started = true;
		running = true;
		if(this.ForceTouchMode) {
			proxies.Add(new STTouchProxy ());
		}
		else {
			switch (SystemInfo.deviceType) {
			case DeviceType.Desktop:
				proxies.Add (new STMouseProxy ());
				break;
			case DeviceType.Handheld:
				proxies.Add (new STTouchProxy ());
				break;
			// Other device types get no proxy, so no touches are ever dispatched.
			default:
				break;
			}
		}


	}
	
	void Update () {
		if(!started || !running) return;
		bool triggerDetouch = false;
		// A new list rather than Clear, so lists handed out on earlier frames keep their contents.
		this.activeTouch = new List<STTouch>();
		foreach(TouchProxy proxy in proxies) {
			// Listeners run at most once per frame, right after the first proxy that reports a
			// change, and not at all on frames without one.
			if(proxy.Update() && !triggerDetouch) {
				triggerDetouch = true;
				// A copy, so listeners may add or remove listeners while they are called.
				foreach(TouchDelegate dg in touchDelegates.ToArray()) {
					// A listener that deactivates the dispatcher keeps the remaining
					// lower-priority listeners from seeing this frame.
					if(!running) break;
					dg.Delegate(activeTouch);
				}
			}
		}
	}
	
	/// <summary>
	/// A delegate already registered is ignored, keeping its first priority.
	/// </summary>
	public void AddTouchDelegate(OnTouchDelegate dg, int priority) {
		if(GetIndexOfTouchDelegate(dg) == -1) {
			this.touchDelegates.Add(new TouchDelegate(dg, priority));
			// Higher Priority sorts first: priorities 5, 0 and 10 end in the order 10, 5, 0.
			this.touchDelegates.Sort(delegate (TouchDelegate a, TouchDelegate b) { 
				if(a.Priority == b.Priority) return 0;
				return (a.Priority > b.Priority) ? -1 : 1;
			});
		}
	}

	int GetIndexOfTouchDelegate(OnTouchDelegate dg) {
        int i = 0;
		foreach(TouchDelegate tdelegate in touchDelegates) {
			// Delegate equality compares target and method, so a new method group for the same
			// instance method matches.
			if(tdelegate.Delegate == dg)
				return i;
            i++;
		}
		return -1;
	}
	
	/// <summary>
	/// Returns false when the delegate was not registered.
	/// </summary>
	public bool RemoveTouchDelegate(OnTouchDelegate dg) {
		int index = this.GetIndexOfTouchDelegate(dg);
		if(index != -1) {
			this.touchDelegates.RemoveAt(index);
			return true;
		} else return false;
	}
	
	public void SubmitTouch(STTouch touch) {
		activeTouch.Add(touch);
	}
	
	
	/// <summary>
	/// Returns the first touch in list order with the given state that passes the condition; used
	/// touches are skipped unless useUsedTouches is set, and null is returned when none match.
	/// </summary>
	public static STTouch FilterTouch(List<STTouch> touches, STTouchState state, TouchCondition condition, bool useUsedTouches = false) {
		foreach(STTouch touch in touches) {
			if(useUsedTouches || !touch.Used) {
				if(touch.State == state && condition(touch))
					return touch;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Reads the current frame's list through the singleton, so the dispatcher must be enabled.
	/// </summary>
	public static STTouch FilterTouch(STTouchState state, TouchCondition condition, bool useUsedTouches = false) {
		return SimplyTouch.FilterTouch(SimplyTouch.Instance.activeTouch, state, condition, useUsedTouches);
	}
	
	public static STTouch FilterTouch(TouchCondition condition, bool useUsedTouches = false) {
		foreach(STTouch touch in  SimplyTouch.Instance.activeTouch ) {
			if(useUsedTouches || !touch.Used) {
				if(condition(touch))
					return touch;
			}
		}
		return null;
	}
	
	public static STTouch FilterTouch(List<STTouch> touches, TouchCondition condition, bool useUsedTouches = false) {
		foreach(STTouch touch in touches) {
			if(useUsedTouches || !touch.Used) {
				if(condition(touch))
					return touch;
			}
		}
		return null;
	}
	
	public static STTouch FilterTouch(List<STTouch> touches, STTouchState state, bool useUsedTouches = false) {
		foreach(STTouch touch in touches) {
			if(useUsedTouches || !touch.Used) {
				if(touch.State == state)
					return touch;
			}
		}
		return null;
	}
	
	public static STTouch FilterTouch(STTouchState state, bool useUsedTouches = false) {
		foreach(STTouch touch in SimplyTouch.Instance.activeTouch) {
			if(useUsedTouches || !touch.Used) {
				if(touch.State == state)
					return touch;
			}
		} 
		return null;
	}
	
	/// <summary>
	/// running drops at once so no more dispatches happen; the touch release and empty-list
	/// notification follow at the end of the frame.
	/// </summary>
	public void DelayedDeactivate() {
		running = false;
		this.StartCoroutine(DisableTouchDelayed());
	}
	
	IEnumerator DisableTouchDelayed() {
		yield return new WaitForEndOfFrame();
		SimplyTouch.Instance.Deactivate();
	}
	
	public void Deactivate() {
		running = false;
		this.ReleaseAll();
	}
	
	public void Reactivate() {
		running = true;
	}

	public bool IsRunning() {
		return running;
	}
	
	/// <summary>
	/// For each proxy, releases its touches and calls every listener with a new empty list, even
	/// while running is false. That empty list also stays as activeTouch, so FilterTouch finds
	/// nothing until the next Update.
	/// </summary>
	public void ReleaseAll() {
		foreach(TouchProxy proxy in proxies) {
			if(proxy != null) {
				proxy.ReleaseAllTouches();
				this.activeTouch = new List<STTouch>();
				foreach(TouchDelegate dg in touchDelegates.ToArray()) {
					dg.Delegate(activeTouch);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs on both pause and resume, so no press stays held across a pause; running is not changed
	/// here.
	/// </summary>
	void OnApplicationPause(bool pause) {
		this.ReleaseAll();
	}
}

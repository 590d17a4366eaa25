/*
 * Turns touches from the SimplyTouch dispatcher into button events for one collider. Start
 * registers OnTouch with the singleton at the button's Priority, and each dispatch ray-casts touch
 * positions against the collider. The button holds at most one touch at a time. While it holds
 * one, it fires Release or Cancel when that touch is released and, with AllowMouseout, in, out and
 * move events while the touch is held. Nothing happens until Enable is called, and Disable or
 * ReleaseTouch give the touch back by clearing its Used flag.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(Collider))]
public class STColliderButton : MonoBehaviour {
	public delegate void STColliderButtonDelegate(STColliderButton button, STTouch touch=null);
	public event STColliderButtonDelegate OnSTColliderButtonRelease;
	public event STColliderButtonDelegate OnSTColliderButtonCancel;
	public event STColliderButtonDelegate OnSTColliderButtonPress;
	public event STColliderButtonDelegate OnSTColliderButtonMouseout;
	public event STColliderButtonDelegate OnSTColliderButtonMousein;
	public event STColliderButtonDelegate OnSTColliderButtonMouseMove;

	private Collider coll;
	/// <summary>
	/// When set, a touch already down that slides onto the collider can be captured, not only a
	/// fresh press.
	/// </summary>
	public bool AllowRollover = false;
	/// <summary>
	/// When set, a release fires Release even if the touch ended off the collider, so Cancel is
	/// never fired.
	/// </summary>
	public bool AllowRollout = true;
	/// <summary>
	/// Enables the in, out and move events while a captured touch is held.
	/// </summary>
	public bool AllowMouseout = false;
	[HideInInspector]
	public Camera MainCamera;
	/// <summary>
	/// Read only in Start and passed to SimplyTouch, which calls higher priorities first; later
	/// changes have no effect.
	/// </summary>
	public int Priority = 0;
	public int HolderLayer = -1;

	[HideInInspector]
	public bool Rollover = false;
	/// <summary>
	/// The touch this button holds, or null when none is captured; IsDown reports this.
	/// </summary>
	private STTouch touch = null;
	/// <summary>
	/// Whether the held touch was over the collider at the last check, so Mousein and Mouseout fire
	/// only when that changes.
	/// </summary>
	private bool isInside = false;

	[HideInInspector]
	public bool enabled = false;

    public bool IsDown {
        get{
            return touch != null;
        }
    }
	
	void Start () {
		// An inspector-assigned camera is kept; otherwise the dispatcher's camera is used for
		// every ray cast.
		if(MainCamera == null)
			MainCamera = SingleBehaviour<SimplyTouch>.Instance.MainCamera;
		this.coll = this.collider;
		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, Priority);
	}

	void OnDestroy() {
		// The dispatcher's Instance is null once its component is disabled, for example while the
		// scene unloads.
		if(SimplyTouch.Instance == null) return;
		SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
	}

	void OnPriorityTouch(List<STTouch> touches) {
		if(!enabled) return;
		ProcessTouches(touches);
	}

	void OnTouch(List<STTouch> touches) {
		if(!enabled) return;
		ProcessTouches(touches);
	}

	public void Enable() {
		this.enabled = true;
	}

	public void Disable() {
		// Clearing Used lets other listeners claim the touch on later dispatches; no Cancel or
		// Release event is fired.
		if(this.touch != null)
			this.touch.Used = false;
		this.touch = null;
		this.enabled = false;
	}

	public void ReleaseTouch() {
		if (this.touch != null)
			this.touch.Used = false;
		// Unlike Disable, this notifies Mouseout listeners, passing the touch before the reference
		// is cleared.
		if(OnSTColliderButtonMouseout != null)
			OnSTColliderButtonMouseout(this, touch);
		this.touch = null;
	}

	/// <summary>
	/// Runs the normal capture logic on a single touch, so it is captured only if its state and
	/// position pass the same tests as in a dispatch.
	/// </summary>
	public void CaptureTouch( STTouch touch ) {
		List<STTouch> touches = new List<STTouch>();
		touches.Add(touch);
		
		ProcessTouches(touches);
	}
	
	private void ProcessTouches(List<STTouch> touches) {
		// While a touch is held, only that touch is examined and the list passed in is ignored.
		if(this.touch != null) {
			if(this.touch.State == STTouchState.Release) {
				Ray ray = MainCamera.ScreenPointToRay(this.touch.Position);
				RaycastHit hit;
				// The ray is cast up to 100 world units from the camera.
				if(coll.Raycast(ray, out hit, 100.0f) || AllowRollout) {
					if(OnSTColliderButtonRelease != null)
						OnSTColliderButtonRelease(this);
				} else {
					if(OnSTColliderButtonCancel != null)
						OnSTColliderButtonCancel(this);
				}
				// Ends the capture; Used stays set on the touch until a proxy resets it on its
				// next press.
				this.touch = null;
			} else if(this.touch.State == STTouchState.Hold && this.AllowMouseout) {
				Ray ray = MainCamera.ScreenPointToRay(this.touch.Position);
				RaycastHit hit;
				if(!coll.Raycast(ray, out hit, 100.0f)) {
					if(isInside)
						if(OnSTColliderButtonMouseout != null)
							OnSTColliderButtonMouseout(this, this.touch);
					isInside = false;
				} else {
					// Mousein fires on the frame the touch re-enters, and MouseMove fires on later
					// frames while it stays inside.
					if(!isInside && OnSTColliderButtonMousein != null)
						OnSTColliderButtonMousein(this, this.touch);
					else if( OnSTColliderButtonMouseMove != null)
						OnSTColliderButtonMouseMove(this, this.touch);
					isInside = true;
				}
			}

		} else {
			// With no touch held, the first touch that passes the state test and hits the collider
			// is captured, and the method returns there.
			foreach(STTouch touch in touches) {
				// Without AllowRollover, only an unused Press can capture; with it, any touch not
				// released can, even one already marked Used.
				if((AllowRollover && touch.State != STTouchState.Release) || (!AllowRollover && touch.State == STTouchState.Press && !touch.Used)) {

					// Records whether the capture came from a touch already down rather than a new
					// press.
					this.Rollover = !(touch.State == STTouchState.Press);
					Ray ray = MainCamera.ScreenPointToRay(touch.Position);
					RaycastHit hit;
					if(coll.Raycast(ray, out hit, 100.0f)) {
						this.touch = touch;
                    	this.touch.Used = true;
						// Tags the touch with this layer so another button on the same layer can
						// take it over while it is held.
						this.touch.HolderLayer = this.gameObject.layer;
						this.isInside = true;
						if(OnSTColliderButtonPress != null)
							OnSTColliderButtonPress(this, this.touch);
						return;
					}
				} else if(touch.State == STTouchState.Hold && this.gameObject.layer == touch.HolderLayer) {
					Ray ray = MainCamera.ScreenPointToRay(touch.Position);
					RaycastHit hit;
					if(coll.Raycast(ray, out hit, 100.0f)) {
						this.touch = touch;
						this.touch.Used = true;
						this.isInside = true;
						if(OnSTColliderButtonPress != null)
							OnSTColliderButtonPress(this, this.touch);
						return;
					}
				} 
			}
		}
	}
}

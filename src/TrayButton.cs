using UnityEngine;

/// <summary>
/// Tray toggle button. A release opens or closes the tray, depending on whether the button is
/// flipped. Each frame, Update eases it toward a target. It sits off to the right while the shelf
/// is open or locked, raised by 1.3 and turned 180 degrees when flipped, and in its original place
/// otherwise. While it is held unflipped, it stretches with the drag. Shelf events are hooked on
/// each tool load and unhooked before each teardown.
/// </summary>
public class TrayButton : GUIButton {
	private Transform trans;
	private Quaternion flipped, orgRot;
	private Vector3 orgScale, popScale;
	private bool flippedState, hidden;
	private Vector3 orgPos, hidePos;

	public AnimationCurve RubberCurve;
	private Vector3 orgFlipedPos;
	
	/// <summary>
	/// Targets are taken from the pose at start: flipped is 1.3 up, hidden is 2 along world x, and
	/// the pressed scale is 1.2 times the original.
	/// </summary>
	protected override void Start() {
		base.Start();
		trans = transform;
		
		orgFlipedPos = orgPos = trans.position;
		orgFlipedPos.y += 1.3f;
		orgRot = trans.rotation;
		flipped = orgRot * Quaternion.Euler(0,180,0);
		
		hidePos = orgPos;
		hidePos.x += 2;
		
		orgScale = trans.localScale;
		popScale = orgScale * 1.2f;
		
		SingleBehaviour<ToolLoader>.Instance.OnToolLoaded += OnToolLoaded;
		SingleBehaviour<ToolLoader>.Instance.OnToolWillBeDestroyed += OnToolWillBeDestroyed;
	}
	
	void OnToolLoaded() {
		// A ShelfController instance may not exist, so the handlers are added only when one does.
		if(SingleBehaviour<ShelfController>.Instance != null) {
			SingleBehaviour<ShelfController>.Instance.OnShelfOpen += OnShelfOpen;
			SingleBehaviour<ShelfController>.Instance.OnShelfClose += OnShelfClose;
		}
	}
	
	void OnToolWillBeDestroyed() {
		if(SingleBehaviour<ShelfController>.Instance != null) {
			SingleBehaviour<ShelfController>.Instance.OnShelfOpen -= OnShelfOpen;
			SingleBehaviour<ShelfController>.Instance.OnShelfClose -= OnShelfClose;
		}
		
		// Cleared on teardown. Update sets it again on its next run.
		hidden = false;
	}
	
	void OnShelfClose() {
	}
	
	void OnShelfOpen() {
	}
	
	protected override void OnRelease() {
		// Ignored while hidden. Unflipped opens the tray and flipped closes it, each with its own
		// button sound.
		if(hidden) return;
		if(!flippedState) {
			SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.TrayOpenButton);
			SingleBehaviour<TrayController>.Instance.Open();
		} else {
			SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.TrayCloseButton);
			SingleBehaviour<TrayController>.Instance.Close();
		}
	}
	
	private void Update() {
		
		// Hidden while the shelf is not closed or is locked. With no shelf, never hidden.
		if(SingleBehaviour<ShelfController>.Instance != null)
			hidden = !SingleBehaviour<ShelfController>.Instance.IsClosed || SingleBehaviour<ShelfController>.Instance.locked;
		else
			hidden = false;
		
		
		// Hidden wins over flipped, and flipped wins over the original pose.
		Vector3 pos = hidden ? hidePos : flippedState ? orgFlipedPos : orgPos;
		
		Vector3 RubberOffest = Vector3.zero;
		if(touch != null && !flippedState) {
			Vector3 current = touch.ScreenPositionAtDepthOnPlane(0);
			Vector3 offset = current - orgTouchPos;
			// Vertical drag is divided by 4 before the curve, so a 2-unit drag evaluates
			// RubberCurve at 0.5.
			RubberOffest.y = RubberCurve.Evaluate(offset.y/4);
		}
		
		// A factor of 10 * deltaTime closes about a sixth of the remaining gap per frame at 60
		// fps. Scale uses 20, so it moves about twice as fast.
		trans.position = Vector3.Lerp(trans.position, hidden ? pos : pos+RubberOffest, 10*Time.deltaTime);
		trans.rotation = Quaternion.Lerp(trans.rotation, flippedState? flipped:orgRot, 10*Time.deltaTime);
		trans.localScale = Vector3.Lerp(trans.localScale, touch == null ? orgScale : popScale, 20*Time.deltaTime);
		
	}
	
	public void Hide() {
		flippedState = true;
	}
	
	public void Show() {
		flippedState = false;
	}
	
	/// <summary>
	/// Clearing touch drops the rubber offset and lets the scale ease back to normal.
	/// </summary>
	public void LoseTouch() {
		touch = null;
	}
}

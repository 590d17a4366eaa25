using UnityEngine;

/// <summary>
/// A shelf of the tool that a tap slides open or closed, unless it is locked. Its button takes
/// presses at TouchPriority.SHELVES.
/// </summary>
[RequireComponent (typeof(STColliderButton))]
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

	void Start() {
		trans = transform;
		closedPos = trans.localPosition;
		STColliderButton button = GetComponent<STColliderButton>();
		button.OnSTColliderButtonRelease += OnRelease;
		button.Enable();
	}

	void OnRelease(STColliderButton button, STTouch touch) {
		if(locked) return;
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

	void Update() {
		Vector3 target = IsClosed ? closedPos : closedPos + OpenOffset;
		trans.localPosition = Vector3.Lerp(trans.localPosition, target, LerpSpeed * Time.deltaTime);
	}
}

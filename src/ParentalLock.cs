using UnityEngine;

/// <summary>
/// visible is true while a ParentalLock is enabled.
/// </summary>
public class ParentalLock : MonoBehaviour {
	public static bool visible;

	void OnEnable() {
		visible = true;
	}

	void OnDisable() {
		visible = false;
	}
}

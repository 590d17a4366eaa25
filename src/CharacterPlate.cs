using UnityEngine;

/// <summary>
/// A character plate on the selection screen; releasing it loads the game with its character.
/// </summary>
[RequireComponent (typeof(STColliderButton))]
public class CharacterPlate : MonoBehaviour {
	public Character Character;

	void Start() {
		STColliderButton button = GetComponent<STColliderButton>();
		button.OnSTColliderButtonRelease += OnRelease;
		button.Enable();
	}

	void OnRelease(STColliderButton button, STTouch touch) {
		SingleBehaviour<StartMenuTest>.Instance.LoadNewScene(Character);
	}
}

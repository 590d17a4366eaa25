using UnityEngine;

/// <summary>
/// Loading scene: keeps the character picked on the title (CharacterToLoad) and goes on to the
/// kitchen scene.
/// </summary>
public class CharacterLoader : MonoBehaviour {
	public static Character CharacterToLoad;

	public string KitchenScene;

	void Start() {
		Application.LoadLevel(KitchenScene);
	}
}

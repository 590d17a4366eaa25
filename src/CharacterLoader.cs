using UnityEngine;

/// <summary>
/// Loading scene: goes on to the kitchen scene, which reads CharacterToLoad.
/// </summary>
public class CharacterLoader : MonoBehaviour {
	public static Character CharacterToLoad;

	public string KitchenScene;

	void Start() {
		Application.LoadLevel(KitchenScene);
	}
}

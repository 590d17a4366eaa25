/*
 * Wraps the FadeQuad on the same object, so that FadeQuad must exist before Awake subscribes to
 * it. A fade to black raises FadedToBlackDelegate, then clears again unless asked to stay black,
 * while a fade to white loads the title scene.
 */
using UnityEngine;

/// <summary>
/// Kitchen scene fades through the FadeQuad beside it. Fading to white leaves for the title scene.
/// </summary>
public class GUIController : SingleBehaviour<GUIController> {
	public delegate void GUIControllerDelegate();
	public event GUIControllerDelegate FadedToBlackDelegate;

	public TrayButton trayButton;
	public string TitleScene;

	private FadeQuad fadeQuad;
	private bool stayBlack;

	void Awake() {
		fadeQuad = GetComponent<FadeQuad>();
		fadeQuad.FadedToBlack += OnFadedToBlack;
		fadeQuad.FadedToWhite += OnFadedToWhite;
	}

	public bool IsFadeing() {
		return fadeQuad.isFadeing();
	}

	/// <summary>
	/// Stored first, so OnFadedToBlack reads this call's choice.
	/// </summary>
	public void FadeToBlack(float time, bool stayBlack) {
		this.stayBlack = stayBlack;
		fadeQuad.LerpTime = time;
		fadeQuad.FadeToBlack();
	}

	public void FadeToWhite() {
		fadeQuad.FadeToWhite();
	}

	/// <summary>
	/// Listeners run while the screen is still black, before any fade back to clear.
	/// </summary>
	void OnFadedToBlack() {
		if(FadedToBlackDelegate != null)
			FadedToBlackDelegate();
		if(!stayBlack)
			fadeQuad.FadeToClear();
	}

	void OnFadedToWhite() {
		Application.LoadLevel(TitleScene);
	}
}

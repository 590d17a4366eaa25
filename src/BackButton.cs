/*
 * Handles a back button, pressed on screen or through the hardware Back key, that plays a back
 * sound and leaves the current view. With a CharacterViewController present it fades to white,
 * hides itself and flags a direct return to the character scene; otherwise it loads ToolScene once
 * the fade to black ends. Start caches the rest pose values that Update eases between.
 */
using UnityEngine;

public class BackButton : GUIButton
{
	public string ToolScene;
	private Transform trans;
	private Quaternion orgRot;
	private Quaternion fliped;
	private Vector3 orgScale;
	private Vector3 popScale;
	private bool flipit = true;
	public SAEffect TouchSoundFx;

	protected override void Start()
	{
		this.trans = base.transform;
		this.orgRot = this.trans.rotation;
		// Rest rotation turned 180 degrees about its Y axis; Update eases toward it while a
		// CharacterViewController exists and flipit is still true.
		this.fliped = this.orgRot * Quaternion.Euler(0f, 180f, 0f);
		this.orgScale = this.trans.localScale;
		// Pop size is 20 percent larger, e.g. a rest scale of 1 becomes 1.2 while the button is
		// held.
		this.popScale = this.orgScale * 1.2f;
		base.Start();
		HardwareButtonInit();
	}

	void OnDestroy()
	{
		if (SingleBehaviour<GUIController>.Instance != null)
		{
			// Removes LoadToolScene in case the button is destroyed before the fade to black
			// finishes.
			SingleBehaviour<GUIController>.Instance.FadedToBlackDelegate -= this.LoadToolScene;
		}
		
		HardwareButtonDestroy();
	}

	protected override void OnRelease()
	{
		// Ignoring input during a fade keeps a second press from subscribing LoadToolScene twice
		// or restarting the fade.
		if (SingleBehaviour<GUIController>.Instance.IsFadeing())
		{
			return;
		}
		bool inTool = SingleBehaviour<ToolRootController>.Instance != null && SingleBehaviour<ToolRootController>.Instance.ToolType != ToolType.CharacterView;
		SingleBehaviour<SimplyAudio>.Instance.PlayEffect(!inTool ? SingleBehaviour<GameAudioHub>.Instance.BackButton : SingleBehaviour<GameAudioHub>.Instance.ToolBackButton, 1.0f, -1f);
		if (SingleBehaviour<CharacterViewController>.Instance != null)
		{
			this.flipit = false;
			StartMenuTest.GoDirectlyToChracterScene = true;
			SingleBehaviour<GUIController>.Instance.FadeToWhite();
			if (SingleBehaviour<MusicPlayer>.Instance != null)
			{
				SingleBehaviour<MusicPlayer>.Instance.FadeOut();
			}
			base.renderer.enabled = false;
			SingleBehaviour<GUIController>.Instance.trayButton.LoseTouch();
		}
		else
		{
			// Subscribed before the fade starts so the handler is in place when black is reached;
			// LoadToolScene removes itself after loading.
			SingleBehaviour<GUIController>.Instance.FadedToBlackDelegate += this.LoadToolScene;
			SingleBehaviour<GUIController>.Instance.FadeToBlack(0.4f, false);
			SingleBehaviour<GUIController>.Instance.trayButton.LoseTouch();
			if (SingleBehaviour<MusicPlayer>.Instance != null)
			{
				SingleBehaviour<MusicPlayer>.Instance.SwitchTrack();
			}
		}
	}

	private void LoadToolScene()
	{
		SingleBehaviour<ToolLoader>.Instance.Load(this.ToolScene);
		SingleBehaviour<GUIController>.Instance.FadedToBlackDelegate -= this.LoadToolScene;
	}

	private void Update()
	{
		bool normal = true;
		// normal means rest size. With drag-out, any held touch pops the button; otherwise only
		// a touch that passes TouchFilter does.
		if (this.AllowDragOut)
		{
			normal = (this.touch == null);
		}
		else if (this.touch != null)
		{
			normal = !base.TouchFilter(this.touch);
		}
		this.trans.rotation = Quaternion.Lerp(this.trans.rotation, (SingleBehaviour<CharacterViewController>.Instance == null || !this.flipit) ? this.orgRot : this.fliped, 10f * Time.deltaTime);
		this.trans.localScale = Vector3.Lerp(this.trans.localScale, normal ? this.orgScale : this.popScale, 20f * Time.deltaTime);
	}
	
	public void OnHardwareButtonClicked(HardwareButtons.HardwareButton button)
	{
		if (button == HardwareButtons.HardwareButton.Back)
		{
			UnityEngine.Debug.Log("OnHardwareButtonClicked");
			// The hardware Back key runs the same path as a touch release, fade guard included.
			OnRelease();
		}
	}

	private void HardwareButtonDestroy()
	{
		if (SingleBehaviour<HardwareButtons>.Instance != null)
		{
			SingleBehaviour<HardwareButtons>.Instance.OnHardwareButtonClick -= OnHardwareButtonClicked;
		}
	}

	private void HardwareButtonInit()
	{
		if (SingleBehaviour<HardwareButtons>.Instance != null)
		{
			SingleBehaviour<HardwareButtons>.Instance.OnHardwareButtonClick += OnHardwareButtonClicked;
		}
	}
}

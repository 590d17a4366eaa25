/*
 * Implements the character-select back button, which stays turned away and locked until the play
 * button is released, then fades in and unlocks after ActivationDelay seconds. Releasing it fades
 * it out, locks it again, plays the back sound and raises OnHomeButtonReleased, which PlayButton
 * and StartMenuTest both handle. Update eases the scale, rotation and shader alpha toward their
 * targets every frame, so every state change here only sets targets.
 */
using System.Collections;
using UnityEngine;

public class CharacterSelectHomeButton : GUIButton
{
    public delegate void HomeButtonDelegate();

    public event HomeButtonDelegate OnHomeButtonReleased;

    public Transform PlayButtonTransform;

	private Transform trans;
	private Vector3 orgScale;
	private Vector3 popScale;
	private Material fadeMaterial;
	private int _Alpha;
	private float alpha;
	private float targetAlpha;
	private PlayButton playButton;	
    public Renderer FadeRenderer;
    private Quaternion orgRot;
    private Quaternion flipped;
    private bool started;
    public float ActivationDelay;

    protected override void Start()
    {
		base.Start();
		
		trans = transform;
        orgRot = trans.rotation;
        // The back face: the starting rotation turned 180 degrees about local Y, shown while the
        // button is locked or hidden.
        flipped = orgRot * Quaternion.Euler(0, 180, 0);

		
		orgScale = trans.localScale;
		// Pressed size, for example a scale of (1,1,1) becomes (1.2,1.2,1.2).
		popScale = orgScale * 1.2f;
		
		// A private copy, shared with the first child, so the alpha changes fade both renderers
		// together without touching other objects using the source material.
		fadeMaterial = new Material(FadeRenderer.material);
		FadeRenderer.material = fadeMaterial;
		trans.GetChild(0).renderer.material = fadeMaterial;
		
		_Alpha = Shader.PropertyToID("_Alpha");

        // Unless Show already ran, the button starts locked and waits for the play button.
        if (!started)
	    {
	        LockTouch = true;
	    }
	
		playButton = PlayButtonTransform.GetComponent<PlayButton>();
		playButton.OnPlayButtonRelease += OnPlayButtonRelease;
    }

    private void OnDestroy()
    {
        if (playButton != null)
        {
            playButton.OnPlayButtonRelease -= OnPlayButtonRelease;
        }
    }



    /// <summary>
    /// Runs the same delayed activation a play press would, for scenes that open straight into
    /// character select.
    /// </summary>
    public void Show()
    {
        started = true;
        LockTouch = true;
        OnPlayButtonRelease();
    }

    private void OnPlayButtonRelease()
    {
        StartCoroutine(FlipDelayed());
    }

    private IEnumerator FlipDelayed()
    {
        // OnRelease calls StopAllCoroutines, so a release during this wait cancels the pending
        // unlock.
        yield return new WaitForSeconds(ActivationDelay);
        targetAlpha = 1;
        LockTouch = false;
    }

    protected override void OnRelease()
    {
        // Presses are ignored while the screen fade is running.
        if (SingleBehaviour<StartMenuTest>.Instance.IsFadeing())
        {
            return;
        }

        StopAllCoroutines();
		targetAlpha = 0;
		LockTouch = true;
		
		SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<SelectionAudioHub>.Instance.BackButton, 1, -1);
		
        if (OnHomeButtonReleased != null)
        {
            OnHomeButtonReleased();
        }

    }

	public void triggerOnRelease()
	{
		OnRelease();
	}
	
	private void Update()
	{
		bool normal = true;
		if (AllowDragOut)
		{
			normal = touch == null;
		}
		else
		{
			if (touch != null)
			{
				normal = !TouchFilter(touch);
			}	
		}
		trans.localScale = Vector3.Lerp(trans.localScale, normal ? orgScale : popScale, 20 * Time.deltaTime);
        // The button stays turned away while locked or while its alpha target is zero, and faces
        // forward only once FlipDelayed has finished.
        trans.rotation = Quaternion.Lerp(trans.rotation, LockTouch || targetAlpha == 0 ? flipped : orgRot, 10 * Time.deltaTime);
        // Each frame closes a fraction of the gap equal to 10 times deltaTime, about a sixth of it
        // at 60 fps.
        alpha = Mathf.LerpAngle(alpha, targetAlpha, Time.deltaTime * 10);
		fadeMaterial.SetFloat(_Alpha, alpha);
	}
}

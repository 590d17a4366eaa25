/*
 * Implements the start-screen play button, which begins visible and unlocked, unlike the home
 * button. Releasing it locks it, plays the play sound, fades it out and raises
 * OnPlayButtonRelease, which turns the home button and StartMenuTest toward character select. When
 * the home button is released, it fades back in and unlocks after AcivationDelay seconds. Update
 * eases scale, rotation and alpha toward their targets, and stops while ParentalLock is visible.
 */
using System.Collections;
using UnityEngine;

public class PlayButton : GUIButton
{
    public delegate void PlayButtonDelegate();
    public event PlayButtonDelegate OnPlayButtonRelease;

    public Transform HomeButtonTransform;

    private Transform trans;
    private Vector3 orgScale;
    private Vector3 popScale;
    private Material fadeMaterial;
    private int _Alpha;
    private CharacterSelectHomeButton homeButton;
    /// <summary>
    /// Starts fully opaque, so the button is visible as soon as the scene opens.
    /// </summary>
    private float targetAlpha = 1;
    private float alpha = 1;
    public float AcivationDelay;
    private Quaternion orgRot;
    private Quaternion flipped;

    protected override void Start()
    {
		base.Start();
		
		trans = transform;
        orgRot = trans.rotation;
        flipped = orgRot * Quaternion.Euler(0, 180, 0);

		
		orgScale = trans.localScale;
		popScale = orgScale * 1.2f;
		
		// A private copy, so changing alpha affects only this button.
		fadeMaterial = new Material(renderer.material);
		renderer.material = fadeMaterial;
		
		_Alpha = Shader.PropertyToID("_Alpha");
		
		homeButton = HomeButtonTransform.GetComponent<CharacterSelectHomeButton>();
		homeButton.OnHomeButtonReleased += OnHomeButtonReleased;
    }

    private void OnDestroy()
    {
        if (homeButton != null)
        {
            homeButton.OnHomeButtonReleased -= OnHomeButtonReleased;
        }
    }

    private void OnHomeButtonReleased()
    {
        // Cancels any pending activation so repeated home presses restart the delay instead of
        // stacking.
        StopAllCoroutines();
        StartCoroutine(ActivateDelayed());
    }

    private IEnumerator ActivateDelayed()
    {
        yield return new WaitForSeconds(AcivationDelay);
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

        // Locking also turns the button to its back face in Update.
        LockTouch = true;		
		SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<SelectionAudioHub>.Instance.PlayButton, 1, -1);
		
		targetAlpha = 0;
		
        if (OnPlayButtonRelease != null)
        {
            OnPlayButtonRelease();
        }


    }

    /// <summary>
    /// Snaps alpha to zero with no fade, for entering character select directly.
    /// </summary>
    public void Hide()
    {
        LockTouch = true;
        alpha = 0;
        targetAlpha = 0;
    }

	
	
	private void Update()
	{
        // While the parental lock is shown, scale, rotation and alpha are frozen at their current
        // values.
        if (ParentalLock.visible)
        {
            return;
        }

		bool normal = true;
		if(AllowDragOut)
		{
			normal = touch==null;
		}
		else
		{
			if(touch != null)
			{
				normal = !TouchFilter(touch);
			}
		}
		trans.localScale = Vector3.Lerp(trans.localScale, normal ? orgScale : popScale, 20 * Time.deltaTime);
        // Unlike the home button, rotation here depends only on LockTouch.
        trans.rotation = Quaternion.Lerp(trans.rotation, LockTouch ? flipped : orgRot, 10 * Time.deltaTime);
		alpha = Mathf.LerpAngle(alpha, targetAlpha, Time.deltaTime*10);
		fadeMaterial.SetFloat(_Alpha, alpha);
	}
}

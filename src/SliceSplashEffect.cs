/*
 * Plays a slice animation at a given spot and shows the slice root only while it plays. Fire
 * places the effect, restarts the clip and arms Update. Update then keeps the root at full scale
 * each frame and scales it to zero once the animation stops.
 */
using UnityEngine;
using System.Collections;

public class SliceSplashEffect : ParticleEffect {

	public Animation animation;
	public Transform SliceRoot;
	public AnimationClip AnimationClip;
	private bool listenToChanges;


	public new void Start() 
	{
		base.Start ();
		// Doubles the clip's playback speed once, after the base Start has run.
		animation [AnimationClip.name].speed *= 2;
	}

    public override IEnumerator Fire(Vector3 pos, Color startColor, Quaternion rot)
    {
        trans.position = pos;

        // A yaw of exactly 270 degrees is turned a further 180, to 90.
        if (rot.eulerAngles.y == 270)
            rot *= Quaternion.Euler(0, 180, 0);
        trans.rotation = rot;
            

        // Stopping first makes Play start the clip over if it is already running.
        animation.Stop(AnimationClip.name);
        animation.Play(AnimationClip.name);

		listenToChanges = true;
        yield return new WaitForEndOfFrame();
    }

	void Update ()
	{
		if (listenToChanges)
		{
			SliceRoot.localScale = Vector3.one;
			if (!animation.isPlaying)
			{
				SliceRoot.localScale = Vector3.zero;
				listenToChanges = false;
			}
		}
	}
}

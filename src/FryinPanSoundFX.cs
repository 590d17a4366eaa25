/*
 * Drives three audio loops for the frying pan while touch input is running. A base sizzle fades in
 * along a curve after start, and a food-movement loop's volume follows how many food pieces are
 * active. A third loop, placed at the pan's touch position, takes its volume and pitch from drag
 * speed. The base loop's BaseVolume is read in Start and written back in OnDestroy, so the
 * crescendo's changes do not outlive this object.
 */
using UnityEngine;

public class FryinPanSoundFX : MonoBehaviour {
	SimplyAudio simplyAudio;
	SAEffect splashEffect;
	SALoop fryingLoop;
	SASource fryingLoopSource;
	float initialFryingVolume;
	
	SALoop fryingFoodLoop;
	SASource fryingFoodLoopSource, fryingTouchLoopSource;
	public AnimationCurve FryingLoopCrescendoCurve;
	public float introLoopCrescendoDuration;
	float starTime;
	FryingPanController fryingPan;
	public Transform SoundLoopPosition;
	float fryingTouchVolume;
	Vector3 prevTouchPos;
	
	float fryingFoodVolume ;
	float fryingFoodVolumeTarget;
	
	
	void Start () {	
		fryingPan = SingleBehaviour<FryingPanController>.Instance;
		
		GameAudioHub audioHub = SingleBehaviour<GameAudioHub>.Instance;
		splashEffect = audioHub.ButterSplash;
		fryingLoop = audioHub.FryingLoop;
		
		simplyAudio = SingleBehaviour<SimplyAudio>.Instance;
		
		fryingFoodLoop = audioHub.MovementInPan;

		if(fryingLoop != null) {
			initialFryingVolume = fryingLoop.BaseVolume;
		}
		
		starTime = Time.time;
	}
	
	void Update () {
		if(!SingleBehaviour<SimplyTouch>.Instance.IsRunning()) {
			return;
		}
		float timeSinceStart = Time.time - starTime;
		// Elapsed time is divided by introLoopCrescendoDuration, so the curve is read from 0 to 1
		// over that many seconds and past 1 afterwards.
		float soundCrescendoFactor = FryingLoopCrescendoCurve.Evaluate(timeSinceStart/introLoopCrescendoDuration);
		fryingLoopSource = simplyAudio.PlayLoop(fryingLoop, fryingLoopSource, Mathf.Lerp(0,initialFryingVolume,soundCrescendoFactor),1);
		
		int foodCount = SingleBehaviour<FoodController>.Instance.activeFood.Count;
		// Five or more active foods give the full target; for example, 2 foods give 2/5 = 0.4.
		fryingFoodVolumeTarget = Mathf.Lerp(0, 1, foodCount / 5f);
		if(fryingFoodVolume != fryingFoodVolumeTarget) {
			// Volume moves at most 5 units per second, so going from 0 to 1 takes 0.2 s.
			fryingFoodVolume = Mathf.MoveTowards(fryingFoodVolume, fryingFoodVolumeTarget, Time.deltaTime * 5f);
			fryingFoodLoopSource = simplyAudio.PlayLoop(fryingFoodLoop, fryingFoodLoopSource, fryingFoodVolume);
		} else {
			fryingFoodLoopSource = simplyAudio.PlayLoop(fryingFoodLoop, fryingFoodLoopSource);
		}
		
		Vector3 touchPos = fryingPan.TouchPos();
		float touchMovement = Vector3.Distance(prevTouchPos, touchPos);
		if(touchMovement > 0) {
			// Speed is distance per second times 0.02/1.5, so 75 units/s gives 1; Lerp clamps
			// there, capping volume at 2 and pitch at 1.2.
			float touchSpeed = touchMovement / Time.deltaTime * 0.02f / 1.5f;
			// Per-frame moves under 0.01 units count as no drag, which targets silence and base
			// pitch.
			if(touchMovement < 0.01f) {
				touchSpeed = 0f;
			}
			float targetVolume = Mathf.Lerp(0f, 2f, touchSpeed );
			fryingTouchVolume = Mathf.Lerp(fryingTouchVolume, targetVolume, Time.deltaTime * 10f);
			fryingTouchLoopSource = simplyAudio.PlayLoop(fryingFoodLoop, fryingTouchLoopSource, touchPos, fryingTouchVolume,  Mathf.Lerp(1f, 1.2f, touchSpeed) );
		}
		prevTouchPos = touchPos;
	}

	void OnDestroy() {
		if(fryingLoop != null) {
			fryingLoop.BaseVolume = initialFryingVolume;
		}
	}
}

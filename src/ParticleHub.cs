using UnityEngine;

/// <summary>
/// Scene singleton that holds the game's particle effects and fires them at given positions. Every
/// FireEffect overload takes a field by ref, so CheckEffect can swap an unstarted reference for a
/// started clone that is parented here. The swap is written back into the caller's variable, so
/// later calls use the clone. When the ToolLoader announces a tool teardown, all effects are
/// stopped but kept, so they stay cached for the next tool.
/// </summary>
public class ParticleHub : SingleBehaviour<ParticleHub> {
	
	public ParticleEffect CombineEffect;
	
	public ParticleEffect Slice;
	public ParticleEffect SliceSplash;
	
	public ParticleEffect FryingFizzling;
	public ParticleEffect FryingFizzGroup;
	public ParticleEffect FryingSmoke, FryingTrail;
	
	public ParticleEffect BoilingBottomBubbles;
	public ParticleEffect BoilingBubbles, BoilingSmoke, BoilingSplash, BoilingFoodBubbels;
	
	public ParticleEffect BoilingOverfillSplash;
	
	public ParticleEffect BoilingRipple;
	
	public ParticleEffect FoodSmoke;
	
	public ParticleEffect DeepFryerBubbels, DeepFryerSmoke, DeepFryerDripping;
	
	public ParticleEffect CharacterChew, CharacterChewSaliva, CharacterSneeze, CharacterSpit1, CharacterSpit2;
	public ParticleEffect CharacterCameraSneeze, CharacterHotFoodSmoke, CharacterThirsty, CharacterHotSpicy, CharacterSour, CharacterSweat;
	
	public ParticleEffect CharacterBurp;

	public void Start() {
		SingleBehaviour<ToolLoader>.Instance.OnToolWillBeDestroyed += OnToolDestroyed;
	
	}

	/// <summary>
	/// Stops each of the 30 effect fields. Nothing is destroyed, so clones that were swapped in
	/// stay parented here and can be fired again.
	/// </summary>
	void OnToolDestroyed() {
		StopEffect(ref Slice);
		StopEffect(ref SliceSplash);
		
		StopEffect(ref CombineEffect);
		
		StopEffect(ref FryingFizzling);
		StopEffect(ref FryingFizzGroup);
		StopEffect(ref FryingSmoke);
		StopEffect(ref BoilingBottomBubbles);
		StopEffect(ref FryingTrail);
		
		StopEffect(ref BoilingBubbles);
		StopEffect(ref BoilingSmoke);
		StopEffect(ref BoilingSplash);
		StopEffect(ref BoilingFoodBubbels);
		StopEffect(ref BoilingOverfillSplash);
		StopEffect(ref BoilingRipple);
		
		StopEffect(ref FoodSmoke);
		
		StopEffect(ref CharacterChew);
		StopEffect(ref CharacterChewSaliva);
		StopEffect(ref CharacterSneeze);
		StopEffect(ref CharacterSpit1);
		StopEffect(ref CharacterSpit2);
		StopEffect(ref CharacterCameraSneeze);
		StopEffect(ref CharacterHotFoodSmoke);
		StopEffect(ref CharacterSour);
		StopEffect(ref CharacterSweat);
		StopEffect(ref CharacterHotSpicy);
		StopEffect(ref CharacterThirsty);
		
		StopEffect(ref CharacterBurp);

		StopEffect(ref DeepFryerBubbels);
		StopEffect(ref DeepFryerSmoke);
		StopEffect(ref DeepFryerDripping);
	}

	/// <summary>
	/// A null effect is ignored without error. The ref parameter must be a real variable, usually
	/// one of this hub's fields, so the clone can replace it.
	/// </summary>
	public void FireEffect(ref ParticleEffect effect, Vector3 pos) {
		if(effect == null) return;
		CheckEffect(ref effect);
		StartCoroutine(effect.Fire(pos));
	}
	
	/// <summary>
	/// The other overloads follow the same pattern: check for null, make sure a started instance
	/// exists, then run that Fire variant as a coroutine on this hub.
	/// </summary>
	public void FireEffect(ref ParticleEffect effect, Vector3 pos, Vector3 normal, float burstParticles) {
		if(effect == null) return;
		CheckEffect(ref effect);
		StartCoroutine(effect.Fire(pos, normal, burstParticles));
	}
	
	public void FireEffect(ref ParticleEffect effect, Vector3 pos, Quaternion rot, float burstParticles) {
		if(effect == null) return;
		CheckEffect(ref effect);
		StartCoroutine(effect.Fire(pos, rot, burstParticles));
	}
	
	public void FireEffect(ref ParticleEffect effect, Vector3 pos, Quaternion rot, Color color) {
		if(effect == null) return;
		CheckEffect(ref effect);
		StartCoroutine(effect.Fire(pos, rot, color));
	}
		
	public void FireEffect(ref ParticleEffect effect, Vector3 pos, int burstParticles) {
		if(effect == null) return;
		CheckEffect(ref effect);
		effect.Fire(pos, burstParticles);
	}
	
	public void FireEffect(ref ParticleEffect effect, Vector3 pos, Color startColor) {
		if(effect == null) return;
		CheckEffect(ref effect);
		StartCoroutine(effect.Fire(pos, startColor));
	}
	
	public void FireEffect(ref ParticleEffect effect, Vector3 pos, Quaternion rot) {
		if(effect == null) return;
		CheckEffect(ref effect);
		StartCoroutine(effect.Fire(pos, rot));
	}
	
	public void FireEffect(ref ParticleEffect effect, Vector3 pos, Color startColor, Quaternion rot) {
		if(effect == null) return;
		CheckEffect(ref effect);
		StartCoroutine(effect.Fire(pos, startColor, rot));
	}

	public void FireEffect(ref ParticleEffect effect, Vector3 pos, Color startColor, int burstSize, Quaternion rot) {
		if(effect == null) return;
		CheckEffect(ref effect);
		StartCoroutine(effect.Fire(pos, startColor, burstSize, rot));
	}
	
	/// <summary>
	/// Only stops the effect. It never clones, so an effect that never fired is stopped on its
	/// prefab reference.
	/// </summary>
	public void StopEffect(ref ParticleEffect effect) {
		if(effect == null) return;
		effect.Stop();
	}
						
	/// <summary>
	/// For example, if Slice still points at an unstarted effect, it is cloned, set up and parented
	/// under the hub, and Slice then names the clone. From then on, the check tests the clone's
	/// started flag, not the original's.
	/// </summary>
	void CheckEffect(ref ParticleEffect effect) {
		if(effect==null) return;
		if(!effect.started) {
			effect = (Instantiate(effect.gameObject) as GameObject).GetComponent<ParticleEffect>();
			// Called by hand because Unity would run Start only before the clone's next frame,
			// after the Fire that follows.
			effect.Start();
			effect.trans.parent = transform;
		}
	}
}

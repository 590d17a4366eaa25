/*
 * At start, caps this object's particle system at MaxParticles when the device filter asks for
 * fewer particles.
 */
using UnityEngine;

public class LimitParticles : MonoBehaviour {
	
	public int MaxParticles = 5;

	// Use this for initialization
	void Start () {
		bool limit = SingleBehaviour<SimplyLimiter>.Instance.CurrentDeviceLockFilter.LimitParticles;
		if(limit && particleSystem != null)
			particleSystem.maxParticles = MaxParticles;
	}
	
}

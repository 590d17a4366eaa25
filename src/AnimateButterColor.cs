/*
 * Fades in the butter particles over the first half of the shared ButterColor timer, copying the
 * current butter color into each new particle until that point.
 */
using UnityEngine;

public class AnimateButterColor : MonoBehaviour 
{
	public ParticleSystem ParticleSystem;

	private ButterColor butterColor;
	private float initialEmissionRate;

	// Use this for initialization
	void Start () 
	{
		butterColor = SingleBehaviour<ButterColor>.Instance;

		initialEmissionRate = ParticleSystem.emissionRate;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float lt = butterColor.LerpTime*2;

		if (lt < 1.0f)
		{
			ParticleSystem.startColor = butterColor.Color;
			// Emission ramps from 0 to the rate saved in Start; for example, LerpTime 0.25 gives
			// lt 0.5 and half the rate. After that, both values stay as last set.
			ParticleSystem.emissionRate = Mathf.Lerp(0, initialEmissionRate, lt);
		}

	}
}

/*
 * Holds a pepper particle system and plays it from Pepper.
 */
using UnityEngine;

public class LoaderParticles : MonoBehaviour
{
	public ParticleSystem pepperPS;
	
	private void Pepper(){
		pepperPS.Play();
	}
}

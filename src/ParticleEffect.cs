/*
 * Moves a group of particle systems to a point, optionally turns and tints them, then plays them
 * or bursts particles from them. Start caches the ParticleSystem components on this object and on
 * its first child. Every Fire overload and Stop rely on that cache, so Start must run first. Most
 * Fire overloads are coroutines that place the transform, wait for two frame ends, then act, while
 * the int overload acts at once. Overloads that take a burst count emit that many particles
 * instead of calling Play.
 */
using System.Collections;
using UnityEngine;

public class ParticleEffect : MonoBehaviour {
	private ParticleSystem[] parts;
	/// <summary>
	/// Holds the systems on the first child only. It stays null when there is no child, which the
	/// colour overloads check before tinting.
	/// </summary>
	private ParticleSystem[] subParts;
	
	[HideInInspector]
	public Transform trans;
	[HideInInspector]
	public bool started =false;
	
	
	public void Start() {
		// The flag turns repeat calls into no-ops, so code can call Start before Unity does
		// without rebuilding the cache.
		if(started) return;
		parts = GetComponents<ParticleSystem>();
		trans = transform;
		started = true;
		
		if (trans.childCount > 0) {
			Transform child = trans.GetChild(0);
			subParts = child.GetComponents<ParticleSystem>();
		}
		
	}
	
	public void Stop() {
		// Before Start, parts is null, so this return skips the loop. Only root systems are
		// stopped and cleared; subParts are not touched.
		if(!started) return;
		foreach (ParticleSystem part in parts) {
			part.Stop();
			part.Clear();
			
		}
	}
	
	public IEnumerator Fire(Vector3 pos) {
		
		trans.position = pos;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		foreach (ParticleSystem part in parts) {
			part.Play();
		}
	}
	
	
	public IEnumerator Fire(Vector3 pos, Vector3 normal, float burstsParticles) {
		
		trans.position = pos;
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		// The up axis is swapped in only for the Emit calls and restored right after, so the
		// object keeps its earlier orientation. The cast truncates, so 2.9 emits 2 particles.
		Vector3 prevUp = trans.up;
		trans.up = normal;
		
		foreach (ParticleSystem part in parts) {
			part.Emit((int)burstsParticles);
		}
		trans.up = prevUp;
	}
	
	
	public IEnumerator Fire(Vector3 pos, Quaternion rotation, float burstsParticles) {
		
		trans.position = pos;
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		Quaternion prevRot = trans.rotation;
		trans.rotation = rotation;
		
		foreach (ParticleSystem part in parts) {
			part.Emit((int)burstsParticles);
		}
		trans.rotation = prevRot;
	}
	
	
	/// <summary>
	/// Emits at once, with no frame wait and no change of rotation.
	/// </summary>
	internal void Fire (Vector3 pos, int burstParticles)
	{
		trans.position = pos;
		
		foreach ( ParticleSystem part in parts )
		{
			part.Emit( burstParticles );
		}
	}
	
	
	public IEnumerator Fire(Vector3 pos, Quaternion rot) {
		
		trans.position = pos;
		trans.rotation = rot;
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		foreach (ParticleSystem part in parts) {
			part.Play();
		}
	}
	
	public IEnumerator Fire(Vector3 pos, Quaternion rot, Color color) {
		
		trans.position = pos;
		trans.rotation = rot;
	
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if(subParts != null) {
			foreach (ParticleSystem part in subParts) {
				part.startColor = color;
			}
		}
		
		foreach (ParticleSystem part in parts) {
			part.startColor = color;
			part.Play();
		}
	}
	
	
	public IEnumerator Fire(Vector3 pos, Color startColor, int burstsParticles, Quaternion rot) {
		
		trans.position = pos;
		trans.rotation = rot;
	
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if(subParts != null) {
			foreach (ParticleSystem part in subParts) {
				part.startColor = startColor;
			}
		}
		
		foreach (ParticleSystem part in parts) {
			part.startColor = startColor;
			part.Emit(burstsParticles);
		}
	}
	
	
	public virtual IEnumerator Fire(Vector3 pos, Color startColor, Quaternion rot) {
		
		trans.position = pos;
		trans.rotation = rot;
	
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if(subParts != null) {
			foreach (ParticleSystem part in subParts) {
				part.startColor = startColor;
			}
		}
		
		foreach (ParticleSystem part in parts) {
			part.startColor = startColor;
			part.Play();
		}
	}
	
	
	/// <summary>
	/// Unlike the other colour overloads, this one tints only the root systems, not the child's.
	/// </summary>
	public IEnumerator Fire(Vector3 pos, Color startColor) {
		
		trans.position = pos;
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		foreach (ParticleSystem part in parts) {
		
			part.startColor = startColor;
			part.Play();
		}
	
	}	
}

/*
 * Swings a particle group around the pan centre, driven by the part of the boiler force that acts
 * sideways to its position, and can tint particles from the water colour. Start caches the
 * references, and Update adds to a damped angular velocity each frame.
 */
using UnityEngine;

public class BoilingBubbleGroup : MonoBehaviour {
	
	BoilerController boilerController;
	
	public bool AnimateColor = false;
	
	float angularVelocity = 0;
	
	Transform trans;
	
	Vector3 centerPanPos;
	
	HSBColor initialColor;
	ParticleSystem subEmitter;
	
	// Use this for initialization
	void Start () {
		boilerController = SingleBehaviour<FryingPanController>.Instance as BoilerController; 
		trans = transform;
		centerPanPos = boilerController.PanTransform.position;
		initialColor = HSBColor.FromColor(particleSystem.startColor);
		subEmitter = trans.childCount > 0 ? trans.GetChild(0).particleSystem : null;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 f = boilerController.GetForce(trans.position);
		
		Vector3 d = (trans.position-centerPanPos).normalized;
		// Turns d by 90 degrees in the XY plane, so dot is the tangential push around the pan.
		Vector3 n = new Vector3(-d.y, d.x, d.z);
		
		float dot = Vector3.Dot(f, n);
		
		angularVelocity += dot*Time.deltaTime*2000;
		// Pulls the speed back toward zero, so a group coasts to a stop once the force fades.
		angularVelocity = Mathf.Lerp(angularVelocity, 0, Time.deltaTime*5);
		
		if(AnimateColor) {
			particleSystem.startColor = ComputeColor();
		}
		if(subEmitter!=null)
			subEmitter.startColor = ComputeColor();
		
		trans.RotateAround(boilerController.PanTransform.position, Vector3.forward, angularVelocity * Time.deltaTime);
		
		
	}
	
	Color ComputeColor() {
		// Mixes the water colour halfway with white and keeps the alpha the particles started
		// with.
		Color color = Color.Lerp(boilerController.BoilWater.Color, Color.white, .5f);
		color.a = initialColor.a;
		return color;
	}
	
	
}

/*
 * Grows this object from zero to its starting scale as the boiler's boiling percentage rises,
 * sampling ScaleCurve each frame; once the percentage reaches 1 it snaps to the starting scale and
 * clears the curve so scaling stops.
 */
using UnityEngine;

public class AnimateHeatBoiler : MonoBehaviour {
	
	private Vector3 initialScale;
	private Transform trans;
	public AnimationCurve ScaleCurve;
	
	private BoilerController boilerController;

    #region Messages
	
	void Start () {
		
		trans = transform;
		initialScale = trans.localScale;
		
		boilerController = SingleBehaviour<FryingPanController>.Instance as BoilerController;
	}
	
	void Update () {
		
		float boilPerc = boilerController.BoillingPercentage;
		
		if(ScaleCurve!=null) {
			trans.localScale = Vector3.Lerp(Vector3.zero
		                                ,initialScale,ScaleCurve.Evaluate(boilPerc));

			if(boilPerc>=1) {
				trans.localScale = initialScale;
				ScaleCurve = null; //Just to avoid the last Lerp to take place.
			}
		}
	}

    #endregion
	
}

/*
 * Runs a shared burn timer. LerpTime climbs from 0 to just past 1 over TimeToBurn seconds, and
 * Color follows ButterColorCurve between the start and end colors. Other scripts read both fields
 * every frame.
 */
using UnityEngine;

public class ButterColor : SingleBehaviour<ButterColor> 
{
	public Color ButterStartColor;
	public Color ButterEndColor;
	public AnimationCurve ButterColorCurve;
	public float TimeToBurn;
	[HideInInspector]
	public float LerpTime;
	private float timeMultiplier;
	[HideInInspector]
	public Color Color;

	// Use this for initialization
	void Start () {
		LerpTime = 0;
		timeMultiplier = 1.0f/TimeToBurn;
	}
	
	// Update is called once per frame
	void Update () {
		if(LerpTime < 1f)
		{
			LerpTime += Time.deltaTime*timeMultiplier;
			Color = Color.Lerp(ButterStartColor, ButterEndColor, ButterColorCurve.Evaluate(LerpTime));
		}
	}
}

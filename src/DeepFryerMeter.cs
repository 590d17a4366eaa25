/*
 * Turns the needle about y by 180 degrees times HeatPercent from its starting angle, plus jitter
 * of up to 2.5 times HeatPercent squared; for example, heat 0.6 gives 108 degrees plus up to 0.9.
 */
using UnityEngine;

public class DeepFryerMeter : MonoBehaviour 
{
	private Transform trans;
	private DeepFryerController dfc;
	private Vector3 orgRot;

	// Use this for initialization
	void Start () 
	{
		trans = transform;
		orgRot = trans.localEulerAngles;
		dfc = SingleBehaviour<DeepFryerController>.Instance;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float r = orgRot.y + dfc.HeatPercent * 180f + Random.Range(0, 2.5f*dfc.HeatPercent) * dfc.HeatPercent;
		Vector3 rot = trans.localEulerAngles;
		rot.y = r;
		trans.localEulerAngles = rot;
	}
}

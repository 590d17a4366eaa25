/*
 * Shakes the heater around its starting local position with random jitter of up to 0.03 units per
 * axis. Its own timer rises while the basket is down and falls while it is up, clamped to 0..0.4
 * s, so the shake fades in and out over 0.4 seconds.
 */
using UnityEngine;

public class DeepFryerHeater : MonoBehaviour 
{
	private Transform trans;
	private DeepFryerController dfc;
	private Vector3 orgPos;
	private DeepFryerBasket basket;

	// Use this for initialization
	void Start () 
	{
		trans = transform;
		orgPos = trans.localPosition;
		dfc = SingleBehaviour<DeepFryerController>.Instance;
		basket = SingleBehaviour<DeepFryerBasket>.Instance;
	}
	
	// Update is called once per frame
	private float OnTimer;
	void Update () 
	{
		bool basketDown = !basket.StateUp;
		OnTimer = Mathf.Clamp (OnTimer + (basketDown? Time.deltaTime : -Time.deltaTime ), 0, 0.4f);


		float t = (OnTimer / 0.4f);

		Vector3 pos = orgPos;
		pos.x += Random.Range(-0.03f,0.03f)*t;
		pos.y += Random.Range(-0.03f,0.03f)*t;
		pos.z += Random.Range(-0.03f,0.03f)*t;

		
		trans.localPosition = pos;
	}
}

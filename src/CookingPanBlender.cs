/*
 * Drives _Blend on a per-instance copy of the material along WarmupCurve. The curve is sampled
 * from time 0 at Start to 1 after WarmupDuration seconds, then held there.
 */
using UnityEngine;

public class CookingPanBlender : MonoBehaviour 
{
	private Material mat;
	public AnimationCurve WarmupCurve;

	public float WarmupDuration = 2;
	private float startTime;
	private int _Blend;

	// Use this for initialization
	void Start () 
	{
		mat = new Material(renderer.material);
		renderer.material = mat;
		_Blend = Shader.PropertyToID("_Blend");
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		mat.SetFloat(_Blend, WarmupCurve.Evaluate(Mathf.Clamp01((Time.time - startTime)/WarmupDuration)));
	}
}

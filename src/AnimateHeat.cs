/*
 * Grows this object from zero to its starting scale along ScaleCurve during the first eighth of
 * the ButterColor timer. It then snaps to full scale and drops the curve so later frames do no
 * work.
 */
using UnityEngine;

public class AnimateHeat : MonoBehaviour 
{
	private Vector3 initialScale;

	private Transform trans;

	public AnimationCurve ScaleCurve;

	public ButterColor ButterColor;

	// Use this for initialization
	void Start () 
	{
		trans = transform;
		initialScale = trans.localScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float lt = ButterColor.LerpTime * 8;

		if (ScaleCurve!=null)
		{
			trans.localScale = Vector3.Lerp(Vector3.zero, initialScale, ScaleCurve.Evaluate(lt));

			if (lt >= 1)
			{
				trans.localScale = initialScale;
				ScaleCurve = null;
			}
		}
	}
}

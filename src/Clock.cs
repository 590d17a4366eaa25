/*
 * Turns the hour and minute arms around z to match local system time, refreshing every second:
 * UpdateAngles starts Tick, which waits a second and calls UpdateAngles again.
 */
using UnityEngine;
using System.Collections;

public class Clock : MonoBehaviour {
	public Transform hoursArm;
	public Transform minutesArm;

	private float seconds;
	
	// Use this for initialization
	void Start () {
		System.DateTime now = System.DateTime.Now;
		
		seconds = now.Minute*60 + now.Hour*3600 + now.Second;
		UpdateAngles();
	}
	
	IEnumerator Tick() {
		yield return new WaitForSeconds(1);
		UpdateAngles();
	}
	
	void UpdateAngles() {
		System.DateTime now = System.DateTime.Now;
		
		seconds = now.Minute*60 + now.Hour*3600 + now.Second;
		
		
		float h = seconds/3600f;
		// Example: at 15:30 h is 15.5, reduced to 3.5, giving 105 degrees; minutes are floored to
		// whole values.
		float m = Mathf.Floor((seconds/60f)%60f);
		
		if( h > 12 )
			h -= 12;
		
		float hDeg = (h/12f)*360;
		float mDeg = (m/60)*360;
		
		Vector3 hRot = hoursArm.eulerAngles;
		Vector3 mRot = minutesArm.eulerAngles;
		
		hoursArm.eulerAngles = new Vector3(hRot.x,hRot.y,hDeg);
		minutesArm.eulerAngles = new Vector3(mRot.x,mRot.y,mDeg);
		
		StartCoroutine(Tick());
	}
}

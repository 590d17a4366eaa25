/*
 * Stores its own world height in Y at start for other code to read, and draws a red 2000-unit
 * horizontal line at that height in the editor.
 */
using UnityEngine;

public class GroundMarker : SingleBehaviour<GroundMarker> {
	[HideInInspector]
	public float Y;
	
	private void Start() {
		Y = transform.position.y;
	}
	
	private void OnDrawGizmos() {
		Vector3 leftPosition = transform.position;
		leftPosition.x -= 1000;
		
		Vector3 rightPosition = transform.position;
		rightPosition.x += 1000;
		
		Gizmos.color = Color.red;
		Gizmos.DrawLine(leftPosition, rightPosition);
	}
}

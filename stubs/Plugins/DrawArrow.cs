// Replacement for the community script DrawArrow: an arrow drawn with Gizmos (editor only), its head two
// short rays back from the tip at arrowHeadAngle degrees.
using UnityEngine;

public static class DrawArrow
{
	public static void ForGizmo(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f) {
		Vector3 back = -direction.normalized;
		Vector3 side = Vector3.Cross(back, Mathf.Abs(back.y) < 0.99f ? Vector3.up : Vector3.right).normalized;
		float c = Mathf.Cos(arrowHeadAngle * Mathf.Deg2Rad), s = Mathf.Sin(arrowHeadAngle * Mathf.Deg2Rad);
		Gizmos.DrawRay(pos, direction);
		Gizmos.DrawRay(pos + direction, (back * c + side * s) * arrowHeadLength);
		Gizmos.DrawRay(pos + direction, (back * c - side * s) * arrowHeadLength);
	}

	public static void ForGizmo(Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f) {
		Gizmos.color = color;
		ForGizmo(pos, direction, arrowHeadLength, arrowHeadAngle);
	}
}

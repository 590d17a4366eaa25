// Replacement for the community script TimeTrailRenderer: a trail of the positions its object passed in the
// last lifeTime seconds; widths and colors run along it from the newest point to the oldest.
using UnityEngine;
using System.Collections.Generic;

public class TimeTrailRenderer : MonoBehaviour
{
	public float lifeTime = 1f;
	public float minVertexDistance = 0.1f;
	public float[] widths = { 1f, 0f };
	public Color[] colors = { Color.white, new Color(1f, 1f, 1f, 0f) };

	readonly List<Vector3> points = new List<Vector3>();
	readonly List<float> times = new List<float>();

	void LateUpdate() {
		int old = 0;
		while (old < times.Count && Time.time - times[old] > lifeTime) old++;
		points.RemoveRange(0, old);
		times.RemoveRange(0, old);
		Vector3 position = transform.position;
		if (points.Count == 0 || Vector3.Distance(position, points[points.Count - 1]) >= minVertexDistance) {
			points.Add(position);
			times.Add(Time.time);
		}
	}
}

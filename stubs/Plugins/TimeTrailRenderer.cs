// Replacement for the community script TimeTrailRenderer: a trail behind its object, whose widths and colors run
// along it from the newest point to the oldest. The game sets only these; nothing draws here.
using UnityEngine;

public class TimeTrailRenderer : MonoBehaviour
{
	public float[] widths = { 1f, 0f };
	public Color[] colors = { Color.white, new Color(1f, 1f, 1f, 0f) };
}

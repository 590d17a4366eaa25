// Replacement for the community script HSBColor: a colour as hue, saturation, brightness and alpha, each 0..1.
using UnityEngine;
using System;

[Serializable]
public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public static HSBColor FromColor(Color color) {
		HSBColor hsb = new HSBColor();
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float range = max - Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		hsb.b = max;
		hsb.s = max > 0f ? range / max : 0f;
		if (range > 0f) {
			if (max == color.r) hsb.h = (color.g - color.b) / range;
			else if (max == color.g) hsb.h = 2f + (color.b - color.r) / range;
			else hsb.h = 4f + (color.r - color.g) / range;
			hsb.h /= 6f;
			if (hsb.h < 0f) hsb.h += 1f;
		}
		hsb.a = color.a;
		return hsb;
	}
}

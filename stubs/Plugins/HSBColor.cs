// Replacement for the community script HSBColor: a colour as hue, saturation, brightness and alpha; the game
// reads only the alpha.
using UnityEngine;
using System;

[Serializable]
public struct HSBColor
{
	public float a;

	public static HSBColor FromColor(Color color) {
		HSBColor hsb = new HSBColor();
		hsb.a = color.a;
		return hsb;
	}
}

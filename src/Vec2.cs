/*
 * Static helpers that build and transform Vector2 values: angle-based vectors, random points and
 * conversions to and from the XZ plane.
 */
using UnityEngine;
public class Vec2 {
	public static Vector2 New( Vector3 v ) {
		return new Vector2(v.x, v.y);
	}
	
	/// <summary>
	/// r is in radians, measured from +y toward +x: r = 0 gives (0, 1) and r = π/2 gives (1, 0).
	/// </summary>
	public static Vector2 Unit( float r ) {
		return new Vector2(Mathf.Sin(r), Mathf.Cos(r));
	}
	public static Vector2 Unit( float r, float m ) {
		return new Vector2(Mathf.Sin(r) * m, Mathf.Cos(r) * m);
	}
	public static Vector2 Unit( float r, float x, float y ) {
		return new Vector2(Mathf.Sin(r) * x, Mathf.Cos(r) * y);
	}
	/// <summary>
	/// Measured from +x, unlike Unit, so Angle(Unit(0)) gives π/2 rather than 0.
	/// </summary>
	public static float Angle( Vector2 v ) {
		return Mathf.Atan2(v.y, v.x);
	}
	
	public static Vector2 RandomRange( float a, float b ) {
		return new Vector2 (Random.Range (a, b), Random.Range (a, b));
	}
	/// <summary>
	/// The integer Random.Range excludes b, so components are whole numbers from a to b − 1.
	/// </summary>
	public static Vector2 RandomRange( int a, int b ) {
        return new Vector2(Random.Range(a, b), Random.Range(a, b));
	}
	public static Vector2 Mul( Vector2 a, Vector2 b ) {
		return new Vector2(a.x * b.x, a.y * b.y);
	}
	public static Vector2 Swap( Vector2 v ) {
		return new Vector2(v.y, v.x);
	}
	/// <summary>
	/// The radius is uniform between minDist and range, so points are denser near the inner edge
	/// than uniform area sampling would give.
	/// </summary>
	public static Vector2 RandomRangeDonut( float range,  float minDist) {
		float r = Random.Range(minDist, range);
		float theta = Random.Range(0, Mathf.PI * 2);
		return new Vector2(
			Mathf.Sin(theta) * r,
			Mathf.Cos(theta) * r
		);
	}

	public static Vector2 XZ(Vector3 v) {
		return new Vector2 (v.x, v.z);
	}

	/// <summary>
	/// Moves y into z with height zero, the reverse of XZ.
	/// </summary>
	public static Vector3 XYZ(Vector2 v) {
		return new Vector3 (v.x, 0.0f, v.y);
	}

	public static float SqrDistance( Vector2 a, Vector2 b ) {
		return (b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y);
	}

	/// <summary>
	/// Rotates v in place counterclockwise by degrees: (1, 0) turned by 90 gives about (0, 1).
	/// </summary>
	public static void Rotate( ref Vector2 v, float angel ) {
		// Convert in Radians
		angel *= Mathf.Deg2Rad;

        float cosAngle = Mathf.Cos(angel);
        float sinAngle = Mathf.Sin(angel);

        float tx = v.x;
        float ty = v.y;

        // rotate this point using an identity matrix rotated by angle.
        v.x = tx * cosAngle - ty * sinAngle;
        v.y = tx * sinAngle + ty * cosAngle;
    }
}

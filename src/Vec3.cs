/*
 * Static helpers for Vector3 values, several of which work on the horizontal XZ plane by zeroing
 * y.
 */
using UnityEngine;

public class Vec3 {
    public static Vector3 New(Vector2 v, float z = 0f) {
        return new Vector3(v.x, v.y, z);
    }

    /// <summary>
    /// Replaces the z of v and keeps its x and y.
    /// </summary>
    public static Vector3 New(Vector3 v, float z) {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector3 Uniform(float v) {
        return new Vector3(v, v, v);
    }

    public static Vector3 AddToZ(Vector3 v,float z) {
        return new Vector3(v.x, v.y, v.z + z);
    }

    public static Vector3 AddToY(Vector3 v,float y) {
        return new Vector3(v.x, v.y + y, v.z);
    }

    /// <summary>
    /// Horizontal offset only: from (0, 5, 0) to (3, 1, 4) gives (3, 0, 4).
    /// </summary>
    public static Vector3 FromTo(Vector3 from, Vector3 to) {
        Vector3 pos = to - from;
        pos.y = 0;
        return pos;
    }

    public static Vector3 UnitaryMul(Vector3 v,Vector3 w) {
        return new Vector3(v.x * w.x, v.y * w.y, v.z * w.z);
    }

    public static Vector2 XZ(Vector3 a) {
        return new Vector2(a.x, a.z);
    }

    /// <summary>
    /// Horizontal distance that ignores height: the same two points give 5.
    /// </summary>
    public static float Distance(Vector3 a, Vector3 b) {
        var pos = (b - a);
        pos.y = 0;
        return pos.magnitude;
    }

    /// <summary>
    /// Moves a by val units along b's direction, ignoring b's length: a = (0, 0, 0), b = (0, 0,
    /// 10), val = 2 gives (0, 0, 2).
    /// </summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float val) {
        return a + b.normalized * val;
    }

    //İleri geri sapma yönü
    public static Vector3 FromAngle(float angle) {
        // Degrees measured from +z toward +x on the ground plane: 90 gives (1, 0, 0).
        float rad = Mathf.Deg2Rad * angle;
        return new Vector3(Mathf.Sin(rad), 0, Mathf.Cos(rad));
    }

    public static Vector3 RandomRange (float a, float b) {
		return new Vector3 (
			Random.Range(a, b),
			Random.Range(a, b),
			Random.Range(a, b)
		);
	}
	
	/// <summary>
	/// The integer Random.Range excludes b, so each component is a whole number from a to b − 1.
	/// </summary>
	public static Vector3 RandomRange(int a, int b) {
		return new Vector3 (
			Random.Range(a, b),
			Random.Range(a, b),
			Random.Range(a, b)
		);
	}

    /// <summary>
    /// Same sampling as the Vec2 version, placed on the XZ plane with y at zero.
    /// </summary>
    public static Vector3 RandomRangeDonut(float range, float minDist) {
        float r = Random.Range(minDist, range);
        float theta = Random.Range(0, Mathf.PI * 2);
        return new Vector3(
            Mathf.Sin(theta) * r,
            0,
            Mathf.Cos(theta) * r
        );
    }

    /// <summary>
    /// Logs the count and every vector in a single Debug.Log message.
    /// </summary>
    public static void Print(Vector3[] vectors) {
        string s = "Vector3 Length: " + vectors.Length + "\n";
        foreach (var v in vectors)
            s += "( " + v.x + " , " + v.y + " , " + v.z + " ) ";
        Debug.Log(s);
    }
}

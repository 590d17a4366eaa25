#region Using Statements
using UnityEngine;
using NativeBox2D;
using System;
#endregion

public class FoodShape : B2DShape
{
	public Vector2[] shapeTriangles;
	
	public NativeBox2D.ShapeDef ShapeDef;                // we keep a copy of it here to keep it alive in case Native asks all the time for the shapedef
	[HideInInspector]                                               // this is needed for the custom editor
	public int FixtureCount;
	public Vector3 Scale = Vector3.one;
	Vector2 Vector2Null = new Vector2 (Mathf.Infinity, Mathf.Infinity);

	/// <summary>
	/// Creates the underlaying shape
	/// </summary>
	/// <returns>pointer.</returns>
	/// <param name="def">Definition.</param>

	protected override IntPtr Create (ShapeDef def)
	{
		ShapeDef = def;

		// The per-axis product of both scales: Scale (2,1,1) with localScale (0.5,3,1) gives
		// (1,3,1).
		Vector3 scale = Vector3.Scale(this.Scale, transform.localScale);
		Matrix4x4 scaleMatrix = Matrix4x4.TRS(Vector3.zero , Quaternion.identity, scale);
		Vector3 right = new Vector3(scaleMatrix[0,0], scaleMatrix[0,1], scaleMatrix[0,3]);
		Vector3 up = new Vector3(scaleMatrix[1,0], scaleMatrix[1,1], scaleMatrix[1,3]);
		
		// shapeTriangles holds three points per triangle, so 9 points give 3 fixtures; one or two
		// leftover points are dropped by the integer division. FixtureCount receives the number
		// made.
		B2D.B2D_AddTriangleFixtures (def, body.body, ref shapeTriangles, shapeTriangles.Length / 3, right, up, out FixtureCount);
		
		return IntPtr.Zero;
	}

	public override void SetFilterData(LayerMask categoryBits , LayerMask layerMask, int group)
	{
		IntPtr fl = B2D.GetFixtureList (body.body);
		
		// Walks every fixture on the body, so all triangles share one filter.
		while (fl != IntPtr.Zero)
		{
			B2D.SetFilterData (fl, categoryBits , layerMask, group);
			
			fl = B2D.IterateFixtures (fl);
		}
	}
	
	public void MakeSensor()
	{
		IntPtr fl = B2D.GetFixtureList (body.body);
		
		while (fl != IntPtr.Zero)
		{
			B2D.SetSensor (fl, true);
			fl = B2D.IterateFixtures (fl);
		}
	}
}

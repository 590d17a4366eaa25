using UnityEngine;
using System;

/// <summary>
/// Body pointers belong to the native physics world and are valid only while those bodies exist.
/// </summary>
public struct B2DCollisionData
{
	public IntPtr thisBody ;
	public IntPtr otherBody;
	public NativeBox2D.ManifoldData Manifold;
	public NativeBox2D.ManifoldPointData[] ManifoldPoints;
	public NativeBox2D.WorldManifoldData WorldManifold;
}

#region CollissionListener

//! CollissionListener is used to Listen Collisions using a body shape have

//! \param thisIndex Index of this shape.
//! \param otherIndex index of other shape.
//! \param thisBody pointer of this body shape have.
//! \param otherBody pointer of other body shape have.
public interface B2DCollisionListener
{
	void OnCollisionBegin(int thisIndex,int otherIndex,IntPtr thisBody, IntPtr otherBody);
	
	void OnPostSolveCollision(int thisIndex, int otherIndex,IntPtr impulse);
	
	void OnCollisionEnd(int thisIndex, int otherIndex);
}

#endregion

// Replacement for the native Box2D plugin's mouse joint definition (NativeBox2D.MouseJointDef).
using UnityEngine;
using System;

namespace NativeBox2D
{
	public struct MouseJointDef
	{
		public IntPtr bodyA;
		public IntPtr bodyB;
		public bool collideConnected;
		public Vector2 target;
		public float maxForce;
		public float frequencyHz;
		public float dampingRatio;
	}
}

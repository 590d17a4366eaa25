// Replacement for the native Box2D plugin's shape definition (NativeBox2D.ShapeDef): what a shape's fixtures
// are made with.
using System;

namespace NativeBox2D
{
	[Serializable]
	public class ShapeDef
	{
		public float density = 1f;
		public bool isSensor;
		// Told to B2DCollisionListener as thisIndex / otherIndex for the fixtures made with this definition.
		public int index;
	}
}

// Replacement for the native Box2D plugin's contact data type (NativeBox2D.ManifoldPointData): src only declares
// fields of it (B2DCollisionData) and reads no member, so the stand-in gives it none.
namespace NativeBox2D
{
	public struct ManifoldPointData
	{
	}
}

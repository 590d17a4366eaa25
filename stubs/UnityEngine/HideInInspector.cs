// Stand-in for Unity's HideInInspector attribute (UnityEngine): editor-only marker.
using System;

namespace UnityEngine {
	public sealed class HideInInspector : Attribute {
	}
}

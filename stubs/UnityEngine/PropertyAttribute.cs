// Stand-in for Unity's PropertyAttribute (UnityEngine): base of the game's inspector drawing attributes.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute {
	}
}

// Stand-in for Unity's SerializeField attribute (UnityEngine): a non-public field that Instantiate copies.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}

// Stand-in for Unity's Joint (UnityEngine): ties its object's Rigidbody at anchor to connectedAnchor, on connectedBody or in
// the world when there is none.
using System;

namespace UnityEngine {
	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component {
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public bool autoConfigureConnectedAnchor = true;
		public Vector3 connectedAnchor;
		[NonSerialized] bool configured;

		// The anchor on this object, in world space.
		internal Vector3 WorldAnchor {
			get { return transform.TransformPoint(anchor); }
		}

		// The connected anchor in world space; set up at the first step to where the anchor is then, when auto-configured.
		internal Vector3 WorldConnectedAnchor {
			get {
				if (autoConfigureConnectedAnchor && !configured) {
					configured = true;
					connectedAnchor = connectedBody != null ? connectedBody.transform.localToWorldMatrix.inverse.MultiplyPoint3x4(WorldAnchor) : WorldAnchor;
				}
				return connectedBody != null ? connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
			}
		}
	}
}

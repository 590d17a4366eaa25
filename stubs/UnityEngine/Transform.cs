// Stand-in for Unity's Transform (UnityEngine): position, rotation and scale relative to the parent, and the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Unity's Transform is also enumerable over its children and has Translate, Find, root,
	/// SetParent and InverseTransformDirection; this one has none of them, so a foreach over a
	/// Transform or such a call does not build here.
	/// </summary>
	public class Transform : Component {
		Vector3 localPositionField = Vector3.zero;
		Quaternion localRotationField = Quaternion.identity;
		Vector3 localScaleField = Vector3.one;
		[NonSerialized] Transform parentField;
		[NonSerialized] List<Transform> children = new List<Transform>();

		internal Transform() {
		}

		// As Unity's setter: the world position, rotation and scale stay.
		public Transform parent {
			get { return parentField; }
			set {
				for (Transform t = value; t != null; t = t.parentField)
					if (t == this)
						return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Link(value);
				position = p;
				rotation = r;
				localScale = value == null ? s : new Vector3(s.x / value.lossyScale.x, s.y / value.lossyScale.y, s.z / value.lossyScale.z);
				gameObject.UpdateActivation();
			}
		}

		// Moves this transform under p, local values unchanged.
		internal void Link(Transform p) {
			if (parentField != null)
				parentField.children.Remove(this);
			parentField = p;
			if (p != null)
				p.children.Add(this);
		}

		public int childCount {
			get { return children.Count; }
		}

		/// <summary>
		/// An index outside 0 to childCount - 1 throws the List's ArgumentOutOfRangeException here,
		/// where Unity throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) {
			return children[index];
		}

		public Vector3 localPosition {
			get { return localPositionField; }
			set { localPositionField = value; }
		}

		public Quaternion localRotation {
			get { return localRotationField; }
			set { localRotationField = value; }
		}

		public Vector3 localScale {
			get { return localScaleField; }
			set { localScaleField = value; }
		}

		public Vector3 position {
			get { return parentField == null ? localPositionField : parentField.TransformPoint(localPositionField); }
			set { localPositionField = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
			set { localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		// Like Unity's, leaves out the skew a turned parent with uneven scale gives.
		public Vector3 lossyScale {
			get { return parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotationField.eulerAngles; }
			set { localRotationField = Quaternion.Euler(value); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 local = Matrix4x4.TRS(localPositionField, localRotationField, localScaleField);
				return parentField == null ? local : parentField.localToWorldMatrix * local;
			}
		}

		public Vector3 TransformPoint(Vector3 position) {
			Vector3 p = localPositionField + localRotationField * Vector3.Scale(localScaleField, position);
			return parentField == null ? p : parentField.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(localRotationField) * ((parentField == null ? position : parentField.InverseTransformPoint(position)) - localPositionField);
			return new Vector3(p.x / localScaleField.x, p.y / localScaleField.y, p.z / localScaleField.z);
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public void LookAt(Transform target, Vector3 worldUp) {
			LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) {
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self)
				localRotationField = localRotationField * turn;
			else
				rotation = turn * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}

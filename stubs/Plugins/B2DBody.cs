// Replacement for the native Box2D plugin's body component (B2DBody): makes a body in the stand-in world
// (NativeBox2D.B2D) from its transform (x, y and the z rotation); after each world step the transform
// follows the body, and a transform moved by a script carries the body along.
using UnityEngine;
using System;
using System.Collections.Generic;
using NativeBox2D;

public class B2DBody : MonoBehaviour
{
	public bool isStatic;
	[NonSerialized]
	public IntPtr body;

	internal static readonly List<B2DBody> Enabled = new List<B2DBody>();
	Vector2 placedPosition;
	float placedAngle;

	void Awake() {
		placedPosition = transform.position;
		placedAngle = transform.eulerAngles.z;
		body = B2D.CreateBody(this, placedPosition, placedAngle * Mathf.Deg2Rad, isStatic);
	}

	void OnEnable() {
		Enabled.Add(this);
		B2D.SetActive(body, true);
	}

	void OnDisable() {
		Enabled.Remove(this);
		B2D.SetActive(body, false);
	}

	void OnDestroy() {
		B2D.DestroyBody(body);
	}

	// Before a step: a transform moved since the last step moves the body there.
	internal void PullTransform() {
		Vector2 position = transform.position;
		float angle = transform.eulerAngles.z;
		if ((position - placedPosition).sqrMagnitude < 1e-8f && Mathf.Abs(Mathf.DeltaAngle(angle, placedAngle)) < 0.01f) return;
		placedPosition = position;
		placedAngle = angle;
		B2D.SetTransform(body, position, angle * Mathf.Deg2Rad);
	}

	// After a step: the transform takes the body's x, y (its z kept) and turns about z by what the body turned.
	internal void PushTransform() {
		Vector2 position;
		B2D.GetPosition(body, out position);
		float angle = B2D.GetAngle(body) * Mathf.Rad2Deg;
		transform.position = new Vector3(position.x, position.y, transform.position.z);
		transform.Rotate(0f, 0f, Mathf.DeltaAngle(placedAngle, angle), Space.World);
		placedPosition = position;
		placedAngle = angle;
	}
}

// Replacement for the native Box2D plugin's world component (B2DWorld): the scene's one stand-in world
// (NativeBox2D.B2D), stepped each FixedUpdate with its gravity.
using UnityEngine;
using System;
using System.Collections.Generic;
using NativeBox2D;

public class B2DWorld : MonoBehaviour
{
	public Vector2 gravity = new Vector2(0f, -9.81f);

	public static B2DWorld Instance { get; private set; }
	public IntPtr World { get { return B2D.World; } }
	IntPtr mouseBody;

	void OnEnable() {
		Instance = this;
	}

	void OnDisable() {
		if (Instance == this) Instance = null;
	}

	void OnDestroy() {
		if (mouseBody != IntPtr.Zero) B2D.DestroyBody(mouseBody);
	}

	// A static body without fixtures: the fixed end of mouse joints.
	public IntPtr MouseBody() {
		if (mouseBody == IntPtr.Zero) mouseBody = B2D.CreateBody(null, Vector2.zero, 0f, true);
		return mouseBody;
	}

	void FixedUpdate() {
		if (Instance != this) return;
		List<B2DBody> bodies = new List<B2DBody>(B2DBody.Enabled);
		foreach (B2DBody b in bodies) b.PullTransform();
		B2D.Step(Time.fixedDeltaTime, gravity);
		foreach (B2DBody b in bodies) {
			if (b && !b.isStatic) b.PushTransform();
		}
	}
}

/*
 * Holds one pointer contact, mouse or finger, as reused by the proxies and passed to touch
 * listeners. It carries an id, current and start screen positions, a state, a frame count, a Used
 * flag that lets one listener claim it, a holder layer and free user data. The helpers project the
 * screen position through a given camera or through SimplyTouch's MainCamera, which the overloads
 * without a camera need to be set.
 */
using UnityEngine;
using System;

public class STTouch {
	public Int32 Index;
	public Vector2 Position;
	public Vector2 StartPosition;
	public STTouchState State;
	public Int32 FramesDown;
	/// <summary>
	/// Set by the listener that claims the touch; FilterTouch skips used touches unless asked
	/// otherwise.
	/// </summary>
	public bool Used;
	/// <summary>
	/// Layer of the button that captured the touch; a button on the same layer may take the touch
	/// over while it is held.
	/// </summary>
	public int HolderLayer;
	public System.Object UserData;

	/// <summary>
	/// StartPosition, FramesDown and HolderLayer keep their default zero values.
	/// </summary>
	public STTouch ()
	{
		this.Index = 0;
		this.Position = Vector2.zero;
		this.State = STTouchState.Release;
		this.Used = false;
	}


	/// <summary>
	/// Converts pixels to units of a 160 dpi screen: at 320 dpi the ratio is 2, so (400, 200)
	/// becomes (200, 100). A dpi of zero returns the raw pixels.
	/// </summary>
	public Vector2 DIPos() {
		if(Screen.dpi == 0)
			return Position;
		
		float ratio = Screen.dpi / 160;
		return new Vector2(Position.x / ratio, Position.y / ratio);
	}
	
	public Vector3 ScreenPositionAtDepth(Camera camera, float depth) {
		// depth is the distance in front of the camera, since ScreenToWorldPoint reads it from the
		// z component.
		return camera.ScreenToWorldPoint(new Vector3(Position.x, Position.y, depth));
	}
	
	public Vector3 ScreenPositionAtDepth(float depth) {
		return SimplyTouch.Instance.MainCamera.ScreenToWorldPoint(new Vector3(Position.x, Position.y, depth));
	}
	
	public Ray ToRay() {
		return SimplyTouch.Instance.MainCamera.ScreenPointToRay(Position);
	}
	
	public Ray ToRay(Camera cam) {
		return cam.ScreenPointToRay(Position);
	}
	
	public Vector3 ScreenPositionAtDepthOnPlane(float depth) {
		
		// The plane faces world forward and passes through z = depth, so the point lies at that
		// world z whatever the camera's angle.
		Plane plane = new Plane(Vector3.forward, new Vector3(0,0,depth));
		Ray ray = SimplyTouch.Instance.MainCamera.ScreenPointToRay(Position);
		float x;
		plane.Raycast(ray, out x);
		return ray.GetPoint(x);
	}
	
	public Vector3 ScreenPositionAtDepthOnCameraPlane(float depth) {
		Vector3 dir = SimplyTouch.Instance.MainCamera.transform.forward;
		Vector3 camPos = SimplyTouch.Instance.MainCamera.transform.position;
		// This plane is perpendicular to the camera's view, depth units along its forward axis,
		// unlike the world-z overload.
		Plane plane = new Plane( dir, camPos + dir * depth);
		Ray ray = SimplyTouch.Instance.MainCamera.ScreenPointToRay(Position);
		float x;
		plane.Raycast(ray, out x);
		return ray.GetPoint(x);
	}
	
	public Vector3 ScreenPositionAtDepthOnPlane(float depth, Camera cam) {
		// Uses the camera's forward as the normal but a point at world z = depth; for a camera
		// looking along world z this matches the world-z overload.
		Plane plane = new Plane(cam.transform.forward, new Vector3(0,0,depth));
		Ray ray = cam.ScreenPointToRay(Position);
		float x;
		plane.Raycast(ray, out x);
		return ray.GetPoint(x);
	}
	
	public Vector3 ScreenPositionOnPlane(Plane plane) {
		Ray ray = SimplyTouch.Instance.MainCamera.ScreenPointToRay(Position);
		float x;
		plane.Raycast(ray, out x);
		return ray.GetPoint(x);
	}
	
	/// <summary>
	/// Viewport coordinates run from 0 to 1 across the main camera's view; the z is dropped in the
	/// conversion to Vector2.
	/// </summary>
	internal Vector2 ViewPortPosition() {
		return SimplyTouch.Instance.MainCamera.ScreenToViewportPoint(Position);
	}

}

using System;
using System.Collections.Generic;
using UnityEngine;
using NativeBox2D;

/// <summary>
/// A food in a tool: its physics body, dragged by a touch through a mouse joint as the butter is,
/// and damped while it moves freely.
/// </summary>
public class FoodGameObject : MonoBehaviour, B2DCollisionListener {
	
	[HideInInspector]
	public FoodInstance Instance;
	[HideInInspector]
	public Transform trans;
	[HideInInspector]
	public B2DBody body;
	[HideInInspector]
	public Vector3 Scale = Vector3.one;
	
	[HideInInspector]
	public float lastCollisionSound, stuckTime, lastStuckCheck;
	[HideInInspector]
	public int stuckTimes;
	[HideInInspector]
	public bool destroying;
	
	STTouch touch;
	IntPtr jointPtr;
	
	void Awake () {
		trans = transform;
		body = GetComponent<B2DBody>();
	}
	
	void Start () {
		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.FOOD);
	}
	
	void OnDestroy () {
		if(SingleBehaviour<SimplyTouch>.Instance != null) {
			SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
		}
	}
	
	/// <summary>
	/// Pivot to body centre: the mesh bounds centre, scaled and turned with the food.
	/// </summary>
	public Vector3 GetCenter() {
		return trans.TransformDirection(Vec3.UnitaryMul(Instance.rootAABBCenter, Scale));
	}
	
	public Vector3 GetCenterInWorld() {
		return trans.position + GetCenter();
	}
	
	public FoodInstance FindFoodInstanceForColliderIncludeTrash(Collider collider) {
		return collider.GetComponent<FoodGameObject>() == this ? Instance : null;
	}
	
	/// <summary>
	/// The food follows this touch until it is released.
	/// </summary>
	public void TakeTouch(STTouch touch) {
		this.touch = touch;
		touch.Used = true;
		touch.UserData = this;
	}
	
	void OnTouch(List<STTouch> touches) {
		if(touch != null) {
			if(touch.State == STTouchState.Release) {
				Release();
			}
			return;
		}
		
		foreach(STTouch item in touches) {
			RaycastHit hit;
			if(!item.Used && item.State == STTouchState.Press && collider.Raycast(item.ToRay(), out hit, 1000f)) {
				TakeTouch(item);
				break;
			}
		}
	}
	
	void Release() {
		touch = null;
		if(jointPtr != IntPtr.Zero) {
			B2D.DestroyJoint(B2DWorld.Instance.World, jointPtr);
			jointPtr = IntPtr.Zero;
		}
		B2D.SetGravityScale(body.body, 1f);
	}
	
	void Update () {
		if(touch == null) {
			return;
		}
		if(jointPtr == IntPtr.Zero) {
			CreateJoint();
		}
		// The food's centre is held liftOffset above the finger, so the finger does not hide it.
		Vector3 target = touch.ScreenPositionAtDepthOnPlane(0) + Vector3.up * SingleBehaviour<FoodController>.Instance.liftOffset - GetCenter();
		B2D.MouseJointSetTarget(jointPtr, target);
	}
	
	/// <summary>
	/// Slows the body down while it moves faster than the tool root's thresholds.
	/// </summary>
	void FixedUpdate () {
		ToolRootController trc = SingleBehaviour<ToolRootController>.Instance;
		
		Vector2 velocity;
		B2D.GetLinearVelocity(body.body, out velocity);
		if(velocity.magnitude > trc.airFrictionThreshold) {
			B2D.SetLinearVelocity(body.body, velocity * Mathf.Clamp01(1f - trc.airFriction * Time.fixedDeltaTime));
		}
		
		float angularVelocity = B2D.GetAngularVelocity(body.body);
		if(Mathf.Abs(angularVelocity) > trc.airRotationFrictionThreshold) {
			B2D.SetAngularVelocity(body.body, angularVelocity * Mathf.Clamp01(1f - trc.airRotationFriction * Time.fixedDeltaTime));
		}
	}
	
	void CreateJoint() {
		MouseJointDef def = new MouseJointDef();
		def.bodyB = body.body;
		def.bodyA = B2DWorld.Instance.MouseBody();
		def.collideConnected = false;
		B2D.GetPosition(body.body, out def.target);
		
		float mass = B2D.GetMass(body.body);
		
		// As the butter's: force, stiffness and damping scale with mass.
		def.maxForce = 100.0f * mass;
		def.frequencyHz = 100f * mass;
		def.dampingRatio = 50 * mass;
		B2D.SetAwake(body.body, true);
		B2D.SetGravityScale(body.body, 0);
		
		jointPtr = B2D.CreateMouseJoint(B2DWorld.Instance.World, def);
	}
	
	public void OnCollisionBegin(int thisIndex, int otherIndex, IntPtr thisBody, IntPtr otherBody) {
		SingleBehaviour<FoodController>.Instance.FoodCollision(this, otherBody);
	}
	
	public void OnPostSolveCollision(int thisIndex, int otherIndex, IntPtr impulse) {
	}
	
	public void OnCollisionEnd(int thisIndex, int otherIndex) {
	}
}

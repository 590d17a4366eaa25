/*
 * Lets the player drag a butter pat around the pan with a Box2D mouse joint while the pat melts
 * away over ButterMeltDuration seconds. OnTouch claims a nearby touch, and Update builds the joint
 * on the next frame and steers it toward the finger. A release seen in OnTouch destroys the joint
 * and restores gravity and the bubbles. Every frame Update also mirrors the 2D body onto the
 * separate butter and trail objects, shrinks them as the melt advances and feeds drag speed into
 * the frying loop's volume and pitch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NativeBox2D;

public class Butter : MonoBehaviour 
{
	private B2DBody body;
	private B2DShape shape;
	private IntPtr mouseBody;
	private IntPtr jointPtr;
	private STTouch touch;
    private Transform trans;
	public GameObject trailObject;
	public Transform butterLookAtPos;
	public GameObject butterObject;
    public ParticleSystem bubblesParticleSystem;

    private TimeTrailRenderer trailLineRenderer;
    private float butterTime;
	public AnimationCurve MeltingCurve;
	public float ButterMeltDuration = 3;
	private float butterTimeMultiplier;
    private Vector3 initialScale;
	private float[] initialTrailWidths;
	private Color initialColor;

	private Vector3 prevPos;

	public PanBubbles BubbleMovement;

	private float fryingVolume;
	private SASource fryingFoodLoopSource;
	private SALoop fryingFoodLoop;


	// Use this for initialization
	void Start () 
	{
		// On devices whose lock filter limits particles, the butter is destroyed before any setup;
		// OnDestroy still runs and destroys the trail and butter objects.
		if (SingleBehaviour<SimplyLimiter>.Instance.CurrentDeviceLockFilter.LimitParticles)
		{
			Destroy(gameObject);
			return;
		}

		body = GetComponent<B2DBody>();
		shape = GetComponent<B2DShape>();
		mouseBody = B2DWorld.Instance.MouseBody();
        trans = transform;
		initialScale = trans.localScale;

		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.FOOD);


		fryingFoodLoop = SingleBehaviour<GameAudioHub>.Instance.MovementInPan;

		butterTime = 0;
        // Turns the duration into a per-second rate so butterTime runs from 0 to 1; for example,
        // ButterMeltDuration 3 gives about 0.333 per second.
        butterTimeMultiplier = 1.0f/ButterMeltDuration;
		trailLineRenderer = trailObject.GetComponent<TimeTrailRenderer>();

		// Copies the trail's starting widths and first color, because Update overwrites the
		// renderer's own arrays and must still lerp from the originals. The melt reads widths[0]
		// and widths[1], so the trail needs at least two widths.
		initialTrailWidths = new float[trailLineRenderer.widths.Length];
		initialColor = trailLineRenderer.colors[0];
		int f = 0;
		foreach (var w in trailLineRenderer.widths)
		{
			initialTrailWidths[f++] = w;
		}
	}

	void OnDestroy()
	{
		
		if(SingleBehaviour<SimplyTouch>.Instance!=null)
		{
			SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
		}
		
		Destroy(trailObject);
		Destroy(butterObject);
	}
	
	/// <summary>
	/// Holds at most one touch. While one is held, only its release is acted on; otherwise the
	/// first unused touch within 1.5 units of the butter on the z = 0 plane is claimed and marked
	/// Used.
	/// </summary>
	public void OnTouch(List<STTouch> touches)
	{
		if (touch != null)
		{
			
			if (touch.State == STTouchState.Release)
			{
				BubbleMovement.enabled = true;
				B2D.SetGravityScale(body.body, 1f);

				touch = null;
				
				
				// The joint exists only if Update ran after the grab. Zeroing the pointer makes
				// the next grab build a fresh joint.
				if (jointPtr != IntPtr.Zero)
				{
					B2D.DestroyJoint(B2DWorld.Instance.World, jointPtr);
				}
				
				jointPtr = IntPtr.Zero;
				
			}
		}
		else
		{
			foreach (var item in touches)
			{
				Vector3 screenPos = item.ScreenPositionAtDepthOnPlane(0);
				Vector3 vec = (transform.position - screenPos);
				vec.z = 0; //zeroing z because we need distance from the transform only to the length of the sprite

				if(!item.Used && vec.magnitude < 1.5f)
				{
					touch = item;
					
					//disable the bubbles while the butter is dragged
					BubbleMovement.enabled = false;
					
					
					touch.Used = true;
					break;
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (touch != null)
		{
			Vector3 touchPos = touch.ScreenPositionAtDepthOnPlane(0);

			// The joint is built lazily on the first Update of a drag, not in OnTouch.
			if (jointPtr == IntPtr.Zero)
			{
				CreateJoint();
			}
			
			float ang = B2D.GetAngularVelocity(body.body);
			// Damps spin while dragging: for speeds under pi rad/s, DeltaAngle gives -ang, so the
			// lerp pulls toward the opposite spin. For example, with fixedDeltaTime 0.02, 2 rad/s
			// becomes 2 + 0.2 * (-4) = 1.2.
			float nang = Mathf.DeltaAngle(ang * Mathf.Rad2Deg, 0)*Mathf.Deg2Rad;
			ang = Mathf.Lerp(ang, nang, Time.fixedDeltaTime*10);
			B2D.SetAngularVelocity(body.body, ang);
			
			if (jointPtr!=IntPtr.Zero)
			{
				B2D.MouseJointSetTarget(jointPtr, touchPos); //unity to b2dvec2
			}

			//Pass Velocity to audio engine
			float dist = Vector3.Distance(prevPos, touchPos);
			// Scales finger speed to about 0..1 for the audio lerps: 75 units/s times 0.02 / 1.5
			// gives 1. Mathf.Lerp clamps, so faster drags cap volume at 2 and pitch at 1.2.
			float velocity = (dist/Time.deltaTime*0.02f)/1.5f;
			if (dist<0.01f) velocity = 0; //clamp it to 0

			float fryingTargetVolume = Mathf.Lerp(0, 2, velocity);
			float fryingTargetPitch = Mathf.Lerp(1f, 1.2f, velocity);

			// Volume eases toward the target at 10 units per second. Once the two match, the
			// shorter PlayLoop call keeps the loop alive without passing volume or pitch.
			if (fryingVolume != fryingTargetVolume)
			{
				fryingVolume = Mathf.MoveTowards(fryingVolume, fryingTargetVolume, Time.deltaTime*10);
				fryingFoodLoopSource = SingleBehaviour<SimplyAudio>.Instance.PlayLoop(fryingFoodLoop, fryingFoodLoopSource, touchPos, fryingVolume, fryingTargetPitch);
			} else
			{
				fryingFoodLoopSource = SingleBehaviour<SimplyAudio>.Instance.PlayLoop(fryingFoodLoop, fryingFoodLoopSource, touchPos);
			}

			prevPos = touchPos;
		}
		
		if(butterObject != null)
		{
			// The visuals sit in a frame whose x and z are the negated 2D x and y, with height
			// held at 0.5. The butter copies the body's rotation, tilted -90 degrees about x.
			butterObject.transform.localPosition = new Vector3(-base.transform.position.x, 0.5f, -base.transform.position.y);
			trailObject.transform.localPosition = new Vector3(-base.transform.position.x, 0.5f, -base.transform.position.y);
			butterObject.transform.rotation = trans.rotation * Quaternion.Euler(-90,0,0);
			// The trail faces butterLookAtPos with back as up, then two local turns align its mesh
			// with the same frame as the butter.
			trailObject.transform.LookAt(butterLookAtPos.position, Vector3.back);
			trailObject.transform.Rotate(-90,0,0, Space.Self);
			trailObject.transform.Rotate(0,180,0, Space.Self);
			
			// The melt advances only while butterTime is at most 1 and skips frames of 0.8 s or
			// longer, so one long stall cannot melt the butter in a single step. Widths, trail
			// alpha and bubble emission (25 down to 5) follow butterTime linearly; the scale
			// follows MeltingCurve.
			if(butterTime <= 1f && Time.deltaTime < 0.8f)
			{
                butterTime += Time.deltaTime*butterTimeMultiplier;
				butterObject.transform.localScale = initialScale * MeltingCurve.Evaluate(butterTime);
				trailLineRenderer.widths[0] = Mathf.Lerp(initialTrailWidths[0], 0, butterTime);
				trailLineRenderer.widths[1] = Mathf.Lerp(initialTrailWidths[1], 0, butterTime);
				trailLineRenderer.colors[0] = Color.Lerp(initialColor, new Color(0,0,0,0), butterTime);
				bubblesParticleSystem.emissionRate = Mathf.Lerp(25, 5, butterTime);
				if(butterTime > 1f)
				{
					// Reached only on the frame where butterTime passes 1, so the melt ends in a
					// destroy; bubbles held still by a drag move again.
					BubbleMovement.enabled = true;
					Destroy(this.gameObject);
					bubblesParticleSystem.Stop();
				}
			}
		}
	}

	/// <summary>
	/// Links the body to the world's shared mouse body, with the target starting at the body's own
	/// position so the grab doesn't jump. Force, frequency and damping all scale with mass; for
	/// example, mass 0.5 gives 50, 50 and 25.
	/// </summary>
	private void CreateJoint(bool connectToCenter = false)
	{
		MouseJointDef def;

		def = new MouseJointDef();

		def.bodyB = body.body;
		def.bodyA = mouseBody;
		def.collideConnected = false;
		B2D.GetPosition(body.body, out def.target);

		shape.Start();

		float mass = B2D.GetMass(body.body);

		def.maxForce = 100.0f * mass;
		def.frequencyHz = 100f * mass;
		B2D.SetAwake(body.body, true);
		def.dampingRatio = 50 * mass;
		// Gravity is switched off while the butter is dragged, and back on at release.
		B2D.SetGravityScale(body.body, 0);

		jointPtr = B2D.CreateMouseJoint(B2DWorld.Instance.World, def);
	}
}

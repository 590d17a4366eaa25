/*
 * A draggable hose nozzle. A press whose ray hits this object's collider is claimed, raising the
 * touched event and showing the spray; its release raises the released event, plays a sound and
 * hides the spray. While held, LateUpdate removes the spring physics, makes the hose follow the
 * touch within a cone, and plays drag audio while filling the liquid. After release, it rebuilds a
 * spring joint anchored at the start position. The nozzle tip eases between its rest height and a
 * fixed spray height.
 */
using UnityEngine;

using System.Collections.Generic;

public class Hose : MonoBehaviour
{
    public delegate void HoseDelegate();

	/// <summary>
	/// Local y the nozzle tip eases towards while spraying.
	/// </summary>
	private const float TIP_SPRAY_POSITION_Y = -2.3f;
	
    public Transform LookAt;
	public Transform NozzleTip;
	public Transform SprayParticlesTransform;
	public float ScrollRubberStrength;
	public float LowestY;
	public float Spring = 30f;
	public float Damper = 0.5f;
	public float SpringMaxDistance = 0.1f;
	public Liquid Liquid;
	
	private STTouch touch;
	private Transform tran;
	private Vector3 scrollLastPos;

	private float targetY;
	private float minY;
	private float maxY;
	private float targetX;
	private float minX;
	private float maxX;

	private Vector3 originalPosition;
    public float HighestY;
    public float MovementXBounds;

	private float tipOriginalPositionY;
	private float targetTipPosY;
	public float TouchOffsetY;
	public float ConeWidth;
	private SpringJoint springJoint;

	private SASource waterTapDragLoopSource;
	private Vector3 prevPos;
	private float waterVolume;
	
    public event HoseDelegate OnHoseTouched;
    public event HoseDelegate OnHoseReleaseed;
	
	void Start()
	{
		tran = transform;
		originalPosition = tran.position;
        minX = originalPosition.x - MovementXBounds;
        maxX = originalPosition.x + MovementXBounds;
		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.SHELVES);
		
		// minY is the start height minus HighestY and maxY is the start height plus LowestY; held
		// target heights are clamped between them.
		minY = tran.position.y - HighestY;
		maxY = tran.position.y + LowestY;
		tipOriginalPositionY = NozzleTip.localPosition.y;
		targetTipPosY = tipOriginalPositionY;
		springJoint = GetComponent<SpringJoint>();
		
	}
	
	void OnDestroy()
	{
		if(SingleBehaviour<SimplyTouch>.Instance != null)
		{
			SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
		}
	}
	
	void OnTouch(List<STTouch> touches)
	{
		if(touch == null)
		{
			touch = SimplyTouch.FilterTouch(touches, STTouchState.Press, HoseTouchFilter);
			if(touch != null)
			{
				if(OnHoseTouched != null)
				{
					OnHoseTouched ();
				}
				SprayParticlesTransform.gameObject.SetActive(true);
				touch.Used = true;
				// A zero scrollLastPos makes LateUpdate skip the target update on the first held
				// frame, keeping the rest targets set before.
				scrollLastPos = Vector3.zero;
			}
		}
		else if(touch.State == STTouchState.Release)
		{
			if(OnHoseReleaseed != null)
			{
				OnHoseReleaseed();
			}
			// Release pitch rises from 0.9 at the start position to 1.1 at 6 units away, clamped
			// beyond that.
			SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.WaterTapRelease, 1f, Mathf.Lerp(0.9f, 1.1f, Vector3.Distance(transform.position, originalPosition) / 6f));
			SprayParticlesTransform.gameObject.SetActive(false);
			touch = null;	
		}
	}
	
	bool HoseTouchFilter(STTouch stTouch)
	{
		RaycastHit hitInfo;
		return collider.Raycast(stTouch.ToRay(), out hitInfo, 1000f);
	}
	
	void LateUpdate()
	{
		tran.LookAt(LookAt, -Vector3.forward);
		Vector3 newPos = tran.position;
		Vector3 newTipPos = NozzleTip.localPosition;
		if(touch != null)
		{
			// The spring and rigidbody are removed so the transform follows the touch directly
			// instead of being pulled by physics.
			Destroy(springJoint);
			Destroy(rigidbody);
			targetTipPosY = TIP_SPRAY_POSITION_Y;
			Vector3 pos = touch.ScreenPositionAtDepthOnPlane(0);
			if(scrollLastPos != Vector3.zero)
			{
				targetY = pos.y + TouchOffsetY;
				targetY = Mathf.Clamp(targetY, minY, maxY);
				
				// heightFactor is 0 at the start height and 1 at minY. Allowed x is widened by
				// ConeWidth on the left and 0.8 ConeWidth on the right at the start height, and
				// narrows to ±MovementXBounds at minY.
				float heightFactor = (originalPosition.y - tran.position.y) / (originalPosition.y - minY);
				float minWidthX = Mathf.Lerp (minX - ConeWidth, minX , heightFactor);
				float maxWidthX = Mathf.Lerp (maxX + ConeWidth *0.8f, maxX , heightFactor);
				targetX = pos.x;
				targetX = Mathf.Clamp (targetX, minWidthX, maxWidthX);
			}
			scrollLastPos = pos;
			
			// A rate of deltaTime*30 reaches 1 at 30 fps or below, where the hose snaps straight
			// to its target.
			newPos.y = Mathf.Lerp(newPos.y, targetY, Time.deltaTime * 30);
			newPos.x = Mathf.Lerp(newPos.x, targetX, Time.deltaTime * 30);
			tran.position = newPos;
			
			float canvasMovement = Vector2.Distance(pos, prevPos)/Time.deltaTime / 7;
			float movement = Mathf.Abs(scrollLastPos.y - newPos.y)/Time.deltaTime / 0.02f / 1.5f;
			
			// Drag volume follows touch speed divided by 7, so it reaches full at 7 units per
			// second.
			waterVolume = Mathf.Lerp(waterVolume, Mathf.Lerp(0f, 1, canvasMovement), Time.deltaTime * 10f);
			
			prevPos = pos;
				
			waterTapDragLoopSource = SingleBehaviour<SimplyAudio>.Instance.PlayLoop(SingleBehaviour<GameAudioHub>.Instance.WaterTapDragLoop, waterTapDragLoopSource, waterVolume, Mathf.Lerp(1f, 1.2f, movement));
			Liquid.FillWater ();
		}
		else
		{
			// Physics is rebuilt only when no joint exists, which is once after each release.
			if(GetComponent<SpringJoint>() == null)
			{
				gameObject.AddComponent<Rigidbody>();
				springJoint = gameObject.AddComponent<SpringJoint>();
		    	springJoint.autoConfigureConnectedAnchor = false;
		    	springJoint.connectedAnchor = originalPosition;
				springJoint.spring = Spring;
				springJoint.damper = Damper;
				springJoint.maxDistance = SpringMaxDistance;
			}
			targetTipPosY = tipOriginalPositionY;
			targetY = originalPosition.y;
			
			newPos.y = targetY;
			
			targetX = originalPosition.x;
			newPos.x = targetX;
		}
		newTipPos.y = Mathf.Lerp(newTipPos.y, targetTipPosY, Time.deltaTime * 30);
		NozzleTip.localPosition = newTipPos;
	}
}

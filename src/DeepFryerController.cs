/*
 * Runs the deep fryer. FixedUpdate raises a heat timer while the basket is down and lowers it
 * while the basket is up, and Update turns the resulting HeatPercent into cooking, smoke and
 * looping sounds. Start saves the tool root's air friction, applies the basket values and hooks
 * three FoodController events: spawn position, spawn setup and wall hits. New food is pushed to a
 * free spot inside the pan circle, launched, and checked for overlaps at the end of the frame.
 * Container hits drive a bump sound, a clamped target offset and the OnCollision event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeepFryerController : SingleBehaviour<DeepFryerController> 
{
	/// <summary>
	/// MinimumHeat is the floor of HeatPercent, and HeatUpTime is the basket-down time needed for
	/// full heat. CookingDuration is the seconds needed to apply one unit of effect, and
	/// HeatDownRate scales how fast the timer drains while the basket is up.
	/// </summary>
	public float MinimumHeat = 0.2f;
	public float HeatUpTime = 0.5f;
	public float CookingDuration = 0.5f;
	public float HeatDownRate = 0.5f;
	public AnimationCurve HeatCurve;

	/// <summary>
	/// These friction values are pushed onto ToolRootController while the basket is down. The org
	/// fields hold the tool's own values, overwritten in Start, for restoring when the basket is
	/// up.
	/// </summary>
	public float basketAirRotationFriction = 2;
	public float basketAirFriction = 1;
	public float basketAirRotationFrictionThreshold = 0.2f;
	public float basketAirFrictionThreshold = 0.1f;

	private float orgAirRotationFriction = 2;
	private float orgAirFriction = 1;
	private float orgAirRotationFrictionThreshold = 0.2f;
	private float orgAirFrictionThreshold = 0.1f;
	
	/// <summary>
	/// PanRadius bounds spawn positions and is drawn as a gizmo. Below MinSpeedForFeedback,
	/// ReactToMovement does nothing.
	/// </summary>
	public float PanRadius = 2;
	public float MaxRotationOnCollision = 1;
	public float SpeedForMaxRotation = 20;
	public float MinSpeedForFeedback = 20;


	/// <summary>
	/// OnTimer runs from 0 to HeatUpTime. HeatPercent runs from MinimumHeat to 1 while HeatCurve
	/// stays in 0..1, and the meter and oil scripts read it.
	/// </summary>
	[HideInInspector]
	public float OnTimer;
	[HideInInspector]
	public float HeatPercent;

	private FoodController foodController;
	private DeepFryerBasket basket;
	private SASource fryingLoopSource;
	private SASource electricalHumingSource;

	public ParticleSystem Smoke;

	public Transform PanTransform;

	private ToolRootController trc;


	//delegate
	public delegate void CollisionHandler(Vector2 vel);
	/// <summary>
	/// Raised with the food's velocity after each container hit.
	/// </summary>
	public event CollisionHandler OnCollision;

	/// <summary>
	/// OnFoodHitsWall restarts stuck timers only for food that is not in this set.
	/// </summary>
	private HashSet<FoodGameObject> stuckFood = new HashSet<FoodGameObject>();

	/// <summary>
	/// ReactToMovement keeps targetPosition within 0.1 units of originalCollisionPos.
	/// </summary>
	private Vector3 originalCollisionPos;
	private Vector3 targetPosition;
	private Quaternion originalCollisionRot;

	/// <summary>
	/// Base volumes of the two frying loops, read once in Start and scaled by heat in Update. They
	/// stay 0 when the hub has no such loop.
	/// </summary>
	private float DeepFryingLoopVolume;
	private SASource deepFryingFoodLoopSource;
	private float DeepFryingFoodLoopVolume;
	
	// Use this for initialization
	void Start () {
		foodController = SingleBehaviour<FoodController>.Instance;
		basket = SingleBehaviour<DeepFryerBasket>.Instance;
		trc = SingleBehaviour<ToolRootController>.Instance;

		orgAirRotationFriction = trc.airRotationFriction;
		orgAirFriction = trc.airFriction;
		orgAirRotationFrictionThreshold = trc.airRotationFrictionThreshold;
		orgAirFrictionThreshold = trc.airFrictionThreshold;

		// Starts with the basket down, so the basket friction values apply.
		SwitchState(true);

		// These handlers are removed in OnDestroy, which checks foodController first.
		foodController.OnComputeFoodSpawnPosition += ComputeFoodSpawnPosition;
		foodController.OnFoodGameObjectSpawned += OnFoodGameObjectSpawned;
		foodController.OnFoodCollision += OnFoodHitsWall;

		if(SingleBehaviour<GameAudioHub>.Instance.DeepFryingLoop != null)
		{
			DeepFryingLoopVolume = SingleBehaviour<GameAudioHub>.Instance.DeepFryingLoop.BaseVolume;
		}
		if(SingleBehaviour<GameAudioHub>.Instance.DeepFryingFoodLoop != null)
		{
			DeepFryingFoodLoopVolume = SingleBehaviour<GameAudioHub>.Instance.DeepFryingFoodLoop.BaseVolume;
		}
	}

	/// <summary>
	/// Runs during FoodController's spawn. It adds DeepFryingFood, sets a launch velocity from
	/// RandomRangeDonut(25, 10) and defers overlap work to a coroutine.
	/// </summary>
	private void OnFoodGameObjectSpawned(FoodGameObject fgo)
	{
		fgo.gameObject.AddComponent(typeof(DeepFryingFood));
		//proper y velocity are needed to make sure the food is not stuck in the tool root on spawn
		NativeBox2D.B2D.SetLinearVelocity(fgo.Instance.GetB2DBody(), Vec2.RandomRangeDonut(25, 10));

		StartCoroutine(OnFoodGameObjectSpawnedCO(fgo));
	}

	/// <summary>
	/// After the frame ends, a new food scaled below 1 sends all food to the tray. Otherwise,
	/// existing food scaled below 1 is absorbed, and when inner collision is allowed, every live
	/// food overlapping the new one goes to its AttachableComponent as an initial overlap.
	/// </summary>
	IEnumerator OnFoodGameObjectSpawnedCO(FoodGameObject fgo)
	{
		//other overlaps are not yet instantiated
		yield return new WaitForEndOfFrame();

		if (fgo == null) yield break; //Extreme case - all objects in the scene were destroyed within this couple of milliseconds

		// See if something is completely swallowing the new food. In that case send that food to the tray
		if (fgo.Scale.x < 1)
		{
			foodController.SendAllFoodToTray(fgo.Instance);
			yield return null;
			yield break;
		}

		//remove food that are being swallowed
		float currentArea = 0;
		List<FoodInstance> foodsToRemove = new List<FoodInstance>();
		foreach (var food in foodController.activeFood) //check existing food
		{
			if (food.Object != null && food.Object.Scale.x < 1)
			{
				foodsToRemove.Add(food);
			}
			else
			{
				currentArea += food.HullArea;
			}
		}   
		foreach (var food in foodsToRemove) //check existing food
		{
			SingleBehaviour<TrayController>.Instance.AbsorbFood(food.Object);
		}

		List<FoodGameObject> initialOvertalps = new List<FoodGameObject>();

		// i go backwards to fix a crash after calling Destroy that edits activeFood automatically.
		if (SingleBehaviour<ToolRootController>.Instance.AllowFoodInnerCollision)
		{
			for (int i = foodController.activeFood.Count - 1; i >= 0; i--)
			{
				FoodInstance food = foodController.activeFood[i];

				// Skips empty slots, the new food itself and food that is already being destroyed.
				if (food.Object == null || food.Object == fgo || food.Object.destroying)
					continue;

				if (foodController.CheckFoodOverlap(food.Object, fgo))
				{
					initialOvertalps.Add(food.Object);
				}
			}            
		}

		// Checked again because the wait and the absorbing above may have destroyed the new food.
		if (fgo != null)
		{
			AttachableComponent attachment = fgo.GetComponent<AttachableComponent>();
			attachment.SetInitialOverlaps(initialOvertalps);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// At OnTimer 0 with HeatCurve(0) = 0, HeatPercent equals MinimumHeat exactly, so this
		// strict test keeps a cold fryer from cooking or smoking.
		if (HeatPercent > MinimumHeat)
		{
			//Cooking only happens when Heat is enough AND when the state is down (from user POV)
			if ((!basket.StateUp) && (HeatPercent > 0.8f))
			{
				ApplyCookiingEffect();			
			}

			// Smoke needs 0.1 above the floor; for example, with floor 0.2 it plays above 0.3 and
			// stops from 0.2 to 0.3. At or below the floor neither Play nor Stop is called.
			if(HeatPercent > MinimumHeat + 0.1f)
			{
				if(!Smoke.isPlaying)
				{
					Smoke.Play();
				}
			} else
			{
				if(Smoke.isPlaying) Smoke.Stop();
			}
		}

		// Loop volume grows linearly with heat above the floor; for example, base 1, heat 0.7 and
		// floor 0.2 give 0.5.
		if (HeatPercent > MinimumHeat)
		{
			fryingLoopSource = SingleBehaviour<SimplyAudio>.Instance.PlayLoop(
				   SingleBehaviour<GameAudioHub>.Instance.DeepFryingLoop,
				   fryingLoopSource,
				   DeepFryingLoopVolume * (HeatPercent - MinimumHeat),
				   1
				);
		}

		// The hum is kept playing every frame whatever the heat.
		electricalHumingSource = SingleBehaviour<SimplyAudio>.Instance.PlayLoop(SingleBehaviour<GameAudioHub>.Instance.ElectricalHuming,
			electricalHumingSource
			);

		// The food-frying loop needs the basket down, GroundOffset above -1, heat of at least 0.4
		// and food in the tool. Its volume is the base volume times the heat above 0.4.
		if ((!basket.StateUp) && (basket.GroundOffset > -1) && (HeatPercent >= 0.4f)
			 && SingleBehaviour<FoodController>.Instance.GetToolFood() != null && SingleBehaviour<FoodController>.Instance.GetToolFood().Count > 0)
		{
			deepFryingFoodLoopSource = SingleBehaviour<SimplyAudio>.Instance.PlayLoop(SingleBehaviour<GameAudioHub>.Instance.DeepFryingFoodLoop,
				deepFryingFoodLoopSource,
				DeepFryingFoodLoopVolume * (HeatPercent - 0.4f),
				1
			);
		}
	}

	protected void ApplyCookiingEffect()
	{
		// Each active food gets deltaTime / CookingDuration per frame; for example,
		// CookingDuration 0.5 adds 2 per second, about 0.033 per frame at 60 fps.
		float amountToApply = Time.deltaTime / CookingDuration;

		foreach (var food in foodController.activeFood)
		{
			food.RootApplyToolEffect(amountToApply, ToolEffect.DEEP_FRYING);
		}
	}

	void FixedUpdate() 
	{
		bool basketDown = !basket.StateUp;
		// With the basket down the timer gains fixed time; with it up the timer drains
		// HeatDownRate times as fast. For example, rate 0.5 takes twice as long to cool as to
		// heat. The clamp keeps the timer within 0..HeatUpTime.
		OnTimer = Mathf.Clamp(OnTimer + (basketDown?Time.fixedDeltaTime:-Time.fixedDeltaTime*HeatDownRate), 0, HeatUpTime);
		// Maps the timer fraction through HeatCurve into MinimumHeat..1; for example, floor 0.2
		// and curve value 0.5 give 0.2 + 0.5 * 0.8 = 0.6.
		HeatPercent = MinimumHeat +  HeatCurve.Evaluate(OnTimer / HeatUpTime) * (1-MinimumHeat);
	}

	void OnDestroy()
	{
		//livecycle might make foodController null
		if (foodController)
		{
			foodController.OnComputeFoodSpawnPosition -= ComputeFoodSpawnPosition;
			foodController.OnFoodGameObjectSpawned -= OnFoodGameObjectSpawned;
			foodController.OnFoodCollision -= OnFoodHitsWall;
		}

		Smoke.Clear();
	}

	/// <summary>
	/// Start calls this with true. It swaps the tool root's four air friction settings between the
	/// basket set and the values saved in Start.
	/// </summary>
	internal void SwitchState(bool basketDown)
	{
		if (basketDown)
		{
			trc.airRotationFriction = basketAirRotationFriction;
			trc.airFriction = basketAirFriction;
			trc.airRotationFrictionThreshold = basketAirRotationFrictionThreshold;
			trc.airFrictionThreshold = basketAirFrictionThreshold;
		} else
		{
			trc.airRotationFriction = orgAirRotationFriction;
			trc.airFriction = orgAirFriction;
			trc.airRotationFrictionThreshold = orgAirRotationFrictionThreshold;
			trc.airFrictionThreshold = orgAirFrictionThreshold;
		}
	}

	/// <summary>
	/// Picks a spawn point. It starts at the food's AABB center, pushes the point away from
	/// overlapping food for up to two passes, then pulls it inside the pan circle. Finally it
	/// subtracts the body's center offset so the body's center lands on that point.
	/// </summary>
	Vector3 ComputeFoodSpawnPosition(FoodGameObject fgo)
	{
		float z = fgo.trans.position.z;
		Vector2 body2DCenterOffset = fgo.GetCenter();
		Vector2 body2DPosition;
		NativeBox2D.B2D.GetPosition(fgo.body.body, out body2DPosition);
		Vector2 aabbCenter = Vec2.New(fgo.trans.position) + body2DCenterOffset;
		// The larger AABB side times the x scale; SnapPositionToPan keeps half of this inside the
		// rim.
		float roughFgoRadius = Mathf.Max(fgo.Instance.rootAABBSize.x, fgo.Instance.rootAABBSize.y) * fgo.Scale.x;


		//find free rect 
		Vector3 center = aabbCenter;
		for (int i = 0; i < 2; i++) //arbitrary tries
		{
			// Places the new food's world bounds around the candidate center, with z flattened so
			// that only x and y overlap counts.
			Vector3 fgoBoundsCenter = fgo.trans.TransformPoint(fgo.Instance.rootAABBCenter) - fgo.trans.position + center;
			fgoBoundsCenter.z = 0;

			Vector3 fgoBoundsSize = Vec3.UnitaryMul(fgo.Instance.rootAABBSize, fgo.Scale);
			Bounds fgoBounds = new Bounds(fgoBoundsCenter, fgoBoundsSize);
			Vector3 newCenter = Vector3.zero;
			int collisions = 0;
			for (int f = 0; f < foodController.activeFood.Count; f++)
			{
				var foodInstance = foodController.activeFood[f];

				if (foodInstance.Object == null || foodInstance.Object == fgo)
					continue;

				var foodObject = foodInstance.Object;

				Vector3 foodObjectBoundsCenter = foodObject.trans.TransformPoint(foodInstance.rootAABBCenter);
				foodObjectBoundsCenter.z = 0;
				Vector3 foodObjectBoundsSize = Vec3.UnitaryMul(foodInstance.rootAABBSize, foodObject.Scale);
				Bounds foodObjectBounds = new Bounds(foodObjectBoundsCenter, foodObjectBoundsSize);

				// Each hit moves the candidate away from that food's center by 1.5 times the mean
				// of the two larger sides; for example, sides 2 and 1 push it 2.25 units. The
				// moved box is then tested against the remaining food in the same pass.
				if (fgoBounds.Intersects(foodObjectBounds))
				{
					float fr = Mathf.Max(foodObjectBounds.size.x, foodObjectBounds.size.y);
					float ofgr = Mathf.Max(fgoBounds.size.x, fgoBounds.size.y);

					Vector3 dir = (fgoBounds.center-foodObjectBounds.center).normalized;
					newCenter = center + dir*((fr+ofgr)*0.5f*1.5f);
					center = newCenter;
					fgoBounds.center = newCenter;

					collisions = 1;
				}
			}

			// A pass with no hits keeps the current center. After any hit, collisions is 1, so the
			// division leaves the last pushed position.
			if (collisions == 0) break;

			center = newCenter / collisions;
		}


		center.z = z;
		return Vec3.New(SnapPositionToPan(Vec2.New(center), roughFgoRadius) - body2DCenterOffset, 0);
	}

	void OnFoodHitsWall(FoodGameObject fgo, Box2DCollisionLayers collisionType)
	{
		if (collisionType == Box2DCollisionLayers.container)
		{
			// Food not in stuckFood has its stuck timers restarted at every container hit.
			if (!stuckFood.Contains(fgo))
			{
				fgo.stuckTime = Time.time;
				fgo.lastStuckCheck = Time.time;
				fgo.stuckTimes = 0;
			}

			Vector2 speed;
			NativeBox2D.B2D.GetLinearVelocity(fgo.body.body, out speed);
			OnFoodCollision(fgo, speed);
			ReactToMovement(speed);

			if (OnCollision != null)
			{
				OnCollision(speed);
			}
		}
	}

	/// <summary>
	/// Moves targetPosition along the impact direction by up to 0.4 units, the full amount at twice
	/// MinSpeedForFeedback; for example, threshold 20 and speed 30 move it 0.2. The offset from
	/// originalCollisionPos is then clamped to 0.1.
	/// </summary>
	public void ReactToMovement(Vector2 speed)
	{
		float speedMagnitude = speed.magnitude;
		if (speedMagnitude > MinSpeedForFeedback)
		{
			targetPosition += Vector3.Lerp(Vector3.zero, speed / speedMagnitude * 0.4f, ((speedMagnitude - MinSpeedForFeedback) / MinSpeedForFeedback));

			Vector3 target = targetPosition - originalCollisionPos;
			float m = target.magnitude;
			targetPosition = originalCollisionPos + target / m * Mathf.Clamp(m, 0, 0.1f);
		}
	}


	/// <summary>
	/// Pulls p toward the pan center until it sits within PanRadius minus half the radius; for
	/// example, PanRadius 2, radius 1 and a point 2 units out moves the point to 1.5 units.
	/// </summary>
	Vector2 SnapPositionToPan(Vector2 p, float radius)
	{
		Vector2 delta = p - Vec2.New(PanTransform.position);
		float m = delta.magnitude;
		float limit = PanRadius - radius * 0.5f;

		if (m > limit)
		{
			delta /= m;
			delta *= (m - limit);
			p -= delta;
		}

		return p;
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(PanTransform.position, PanRadius);
	}

	/// <summary>
	/// Plays the basket hit only if more than 0.2 s have passed since this food's last collision
	/// and the hit is more head-on than glancing, passing normal speed / 20. The timestamp updates
	/// on every call, so hits less than 0.2 s apart keep suppressing the sound.
	/// </summary>
	protected virtual void OnFoodCollision(FoodGameObject fgo, Vector2 speed)
	{
		if (Time.time - fgo.lastCollisionSound > 0.2f)
		{
			Vector3 normal = fgo.trans.position - PanTransform.position;
			normal.z = 0;
			normal.Normalize();
			Vector3 tangent = new Vector3(-normal.y, normal.x, 0);

			// Splits velocity into its part along the pan radius and its part along the tangent at
			// the food.
			float tSpeed = Mathf.Abs(Vector3.Dot(speed, tangent));
			float nSpeed = Mathf.Abs(Vector3.Dot(speed, normal));

			if (nSpeed > tSpeed)
			{

				SingleBehaviour<SimplyAudio>.Instance.PlayEffect(
					SingleBehaviour<GameAudioHub>.Instance.FoodHitsBasket,
					 nSpeed / 20,
					-1
				);
			}
		}
		fgo.lastCollisionSound = Time.time;
	}
}

/*
 * Runs the frying pan. Start hooks spawn-scale, spawn-position, spawn and collision callbacks on
 * the food controller, and OnDestroy removes them. The pan claims one touch, and every frame it
 * applies the cooking effect to all active food. Container hits and the held touch push a pivot
 * off its rest pose, and Update eases it back. Food that keeps overlapping the wall is tracked
 * and, 10 s after it first hit, is absorbed by the tray if it was caught more than twice.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using NativeBox2D;

public class FryingPanController : SingleBehaviour<FryingPanController> {
	
	public delegate void CollisionHandler(Vector2 vel);
	/// <summary>
	/// Raised with the food's linear velocity after each container-layer hit.
	/// </summary>
	public event CollisionHandler OnCollision;
	
	FoodController foodController;
	
	public Transform PanTransform;
	public float PanRadius;
	public float CookingDuration = 5f;
	public AttachableComponent ComponentToAttach;
	
	public Transform CollisionRotationPivot;
	public float MaxRotationOnCollision = 1f;
	public float SpeedForMaxRotation = 20f;
	public float MinSpeedForFeedback = 20f;
	[HideInInspector]
	public Vector2 CollisionReactionMovement;
	
	protected ToolEffect CookingEffect;
	float startTime;
	/// <summary>
	/// Foods that hit the container, each carrying its own stuck timers; LateUpdate drops them once
	/// destroyed or after 10 s.
	/// </summary>
	HashSet<FoodGameObject> stuckFood = new HashSet<FoodGameObject>();
	bool prevAttachingFood;
	
	protected STTouch touch;
	protected Vector3 prevPos;
	Vector3 originalCollisionPos;
	Vector3 targetPosition;
	Quaternion originalCollisionRot;
	Quaternion targetRotation;
	
	public B2DBody wallBody;
	
	public PanBubbles[] MovableBubbles;
	
	protected bool limitParticles;
	
	float panArea;
	
	public void Start () {
		
		startTime = Time.time;

		foodController = SingleBehaviour<FoodController>.Instance;
		foodController.OnComputeFoodSpawnScale += ComputeFoodSpawnScale;
		foodController.OnComputeFoodSpawnPosition += ComputeFoodSpawnPosition;
		
		foodController.OnFoodGameObjectSpawned += OnFoodGameObjectSpawned;
		foodController.OnFoodCollision += OnFoodHitsWall;
		
		SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.LAST);
		
		originalCollisionPos = CollisionRotationPivot.position;
		targetPosition = originalCollisionPos;
		originalCollisionRot = CollisionRotationPivot.rotation;
		targetRotation = originalCollisionRot;
		
		panArea = Mathf.PI * Mathf.Pow(PanRadius,2f);
		
		limitParticles = SingleBehaviour<SimplyLimiter>.Instance.CurrentDeviceLockFilter.LimitParticles;
	}
	
	/// <summary>
	/// Holds at most one touch; while one is held, calls only watch for its release. Otherwise the
	/// first unused press is claimed and marked used even away from the pan, and the hit sound
	/// plays only for presses within two pan radii.
	/// </summary>
	void OnTouch(List<STTouch> touches) {
		
		if(touch != null) {
			if(touch.State == STTouchState.Release) {
				touch = null;
			}
			return;
		}
		
		foreach(STTouch stouch in touches) {
			if(stouch.Used || stouch.State != STTouchState.Press) {
				continue;
			}
			
			Vector3 touchPos = stouch.ScreenPositionAtDepthOnPlane(0);
			
			touch = stouch;
			touch.Used = true;
			prevPos = touch.ScreenPositionAtDepthOnPlane(0);
			
			if(Vector2.Distance(touchPos, PanTransform.position) < PanRadius * 2) {
				OnTouch();
			}
			break;
		}
	}
	
	/// <summary>
	/// Subclasses can replace what happens on a press near the pan.
	/// </summary>
	protected virtual void OnTouch() {
		SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.FoodHitsPan);
		
	}
	
	protected virtual void OnFoodCollision(FoodGameObject fgo, Vector2 speed) {
		// lastCollisionSound is updated on every call, so hits spaced under 0.2 s apart keep this
		// food silent.
		if( ( Time.time - fgo.lastCollisionSound ) > 0.2f  ) {
			Vector3 normal = (fgo.trans.position - PanTransform.position);
			normal.z = 0;
			normal.Normalize();
			Vector3 perp = new Vector3(-normal.y, normal.x);
			// Velocity is split into parts along the radius and the rim; only mostly radial hits
			// sound, at volume normalK/20, so a radial speed of 10 gives 0.5.
			float sideK = Mathf.Abs(Vector3.Dot(speed, perp));
			float normalK = Mathf.Abs(Vector3.Dot(speed,normal));
			
			if(normalK > sideK) {
				SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.FoodHitsPan, normalK / 20f);	
			}
		}
		fgo.lastCollisionSound = Time.time;
		
	}
	
	public bool HasTouch() {
		return touch != null;
	}
	
	public Vector3 TouchPos() {
		return touch != null ? touch.ScreenPositionAtDepthOnPlane(0) : Vector3.zero;
	}
	
	private void OnFoodHitsWall(FoodGameObject fgo, Box2DCollisionLayers collisionType) {
		
		if(collisionType == Box2DCollisionLayers.container) {
			
			// Timers are set only on first entry, so repeated hits do not extend the 10 s window.
			if(!stuckFood.Contains(fgo)) {
				fgo.stuckTime = Time.time;
				fgo.lastStuckCheck = Time.time;
				fgo.stuckTimes = 0;
				stuckFood.Add(fgo);
			}
			
			Vector2 vel;
			B2D.GetLinearVelocity(fgo.body.body, out vel );
			
			OnFoodCollision(fgo, vel);
			
			ReactToMovement(vel);
			
			if(OnCollision != null) {
				OnCollision(vel);
			}
		}
	}
	
	public void ReactToMovement(Vector2 speed) {
		float absVelocity = speed.magnitude;
		if(absVelocity > MinSpeedForFeedback) {
			// The offset is up to 0.4 units along the velocity, scaled by the excess over the
			// threshold: with a threshold of 20, a speed of 30 adds 0.2, and Lerp clamps from 40
			// up.
			targetPosition += Vector3.Lerp(Vector3.zero, speed/absVelocity * 0.4f, (absVelocity - MinSpeedForFeedback) / MinSpeedForFeedback);
			Vector3 totalDistance = targetPosition - originalCollisionPos;
			float distanceMagnitude = totalDistance.magnitude;
			// Keeps the accumulated pivot offset within 0.1 units of the rest position.
			targetPosition = originalCollisionPos + totalDistance/distanceMagnitude * Mathf.Clamp(distanceMagnitude, 0f, 0.1f);
			
			// Tilts about an axis perpendicular to the velocity in the XY plane, with the angle
			// reaching MaxRotationOnCollision at SpeedForMaxRotation.
			targetRotation = Quaternion.AngleAxis(Mathf.Lerp(0f, MaxRotationOnCollision, absVelocity / SpeedForMaxRotation), new Vector3(speed.y, -speed.x, 0)) * originalCollisionRot;
		}
		
	}
	
    public void Update() {
		CollisionRotationPivot.position = Vector3.Slerp(CollisionRotationPivot.position, targetPosition, Time.deltaTime * 15f);
		// Once the pivot is within 0.01 of its target, the target returns to rest, so each push
		// plays out as a short bump and return.
		if(Vector3.Distance(CollisionRotationPivot.position, targetPosition) < 0.01f) {
			targetPosition = originalCollisionPos;
		}
		
		CollisionRotationPivot.rotation = Quaternion.Slerp(CollisionRotationPivot.rotation, targetRotation, Time.deltaTime * 5f);
		// Rotation works the same way, with a threshold of 1 degree.
		if(Quaternion.Angle(CollisionRotationPivot.rotation, targetRotation) < 1f) {
			targetRotation = originalCollisionRot;
		}
		if(touch != null) {
			Vector3 touchPos = touch.ScreenPositionAtDepthOnPlane(0);
			Vector3 dif = Vec3.New(touchPos-PanTransform.position);
			float magnitude = dif.magnitude;
			// While touched, a synthetic speed points from the pan centre towards the touch. Its
			// size runs from MinSpeedForFeedback at the centre to SpeedForMaxRotation at
			// PanRadius, and Lerp clamps it beyond that.
			CollisionReactionMovement = dif/magnitude * Mathf.Lerp(MinSpeedForFeedback, SpeedForMaxRotation, magnitude/PanRadius);
			ReactToMovement(CollisionReactionMovement);
			prevPos = touchPos;
		} else {
			CollisionReactionMovement = Vector2.zero;
		}
		
        ApplyCookiingEffect();

    }
	
	public void LateUpdate() {
		
		if(stuckFood != null && stuckFood.Count > 0) {
			// Removals are collected first because the set cannot change while it is being
			// enumerated.
			List<FoodGameObject> removeList = new List<FoodGameObject>();
			foreach(FoodGameObject fgo in stuckFood) {
				if(fgo == null) { removeList.Add(fgo); continue; }
				Vector2 pointA, pointB;
				// An overlap is counted at most every 0.2 s per food. A hit counts only when the wall
				// ray meets a fixture closer to the centre than the food's nearest point.
				if(Time.time - fgo.lastStuckCheck > 0.2f && B2D.TestOverLap(fgo.body.body, wallBody.body, out pointA, out pointB)) {
					fgo.lastStuckCheck = Time.time;
					System.IntPtr list = B2D.GetFixtureList(wallBody.body);
					int fixtureCount = B2D.GetFixtureCount(wallBody.body);
					
					Vector2 intersect = Vector2.one;
					Vector2 panCenter = PanTransform.position;
					
					// Takes whichever of the food centre and pointA lies farther from the pan
					// centre. The ray below runs from the centre to twice that offset.
					Vector2 closestPoint = Vector2.Distance(fgo.GetCenterInWorld(), PanTransform.position) < Vector2.Distance(pointA, PanTransform.position) ? pointA : (Vector2)fgo.GetCenterInWorld();
					if(B2D.RayCastFixtureList(list, fixtureCount, panCenter, closestPoint + (closestPoint-panCenter), ref intersect) && Vector2.Distance(intersect, PanTransform.position) < Vector2.Distance(closestPoint, PanTransform.position)) {
						fgo.stuckTimes++;
						Debug.DrawRay(fgo.GetCenterInWorld(), - Vector3.forward, Color.red, 5f);
						Debug.DrawRay(pointA, - Vector3.forward, Color.blue, 5f);
						Debug.DrawRay(pointB, - Vector3.forward, Color.green, 5f);
					}
				}
				// Ten seconds after the first hit, the entry leaves the set whatever its count, so
				// a later hit re-adds it with fresh timers.
				if(Time.time - fgo.stuckTime > 10) {
					if(fgo.stuckTimes > 2) {
						SingleBehaviour<TrayController>.Instance.AbsorbFood(fgo);	
					}
					
					removeList.Add(fgo);
				}
			}
			
			foreach(FoodGameObject fgo in removeList) {
				stuckFood.Remove(fgo);
			}
			
		}
	}
	
    protected void ApplyCookiingEffect() {
		
		// Each frame applies deltaTime/CookingDuration, so the fractions add up to 1 over
		// CookingDuration seconds (5 by default).
		float proportion = Time.deltaTime / CookingDuration;
		foreach(FoodInstance instance in foodController.activeFood) {
			instance.RootApplyToolEffect(proportion, CookingEffect);
		}
		
    }
    void OnFoodGameObjectSpawned(FoodGameObject fgo) {
		// Adds a component of ComponentToAttach's runtime type; the coroutine later fetches it as
		// AttachableComponent.
		fgo.gameObject.AddComponent(ComponentToAttach.GetType());
		StartCoroutine(OnFoodGameObjectSpawnedCO(fgo));
	}
	
	IEnumerator OnFoodGameObjectSpawnedCO(FoodGameObject fgo) {
		// Waits until the end of the frame before inspecting the new food.
		yield return new WaitForEndOfFrame();
        if(fgo != null) {
			// ComputeFoodSpawnScale returns below 1 only for food wider than the pan's diameter;
			// such food makes the controller send food to the tray.
			if(fgo.Scale.x < 1) {
				foodController.SendAllFoodToTray(fgo.Instance);
				yield return null;
			} else {
				// Otherwise, every other active food with a scale below 1 is absorbed by the tray.
				float currentArea = 0f;
				List<FoodInstance> foodsToRemove = new List<FoodInstance>();
				foreach(FoodInstance food in foodController.activeFood) {
					if(food.Object != null && food.Object.Scale.x < 1) {
						foodsToRemove.Add(food);
					} else {
						currentArea += food.HullArea;
					}
				}
				foreach(FoodInstance food in foodsToRemove) {
					SingleBehaviour<TrayController>.Instance.AbsorbFood(food.Object);
				}
				
				List<FoodGameObject> initialOvertalps  = new List<FoodGameObject>();
				// When inner collisions are allowed, the foods the new one already overlaps are
				// recorded and handed to its attachment.
				if(SingleBehaviour<ToolRootController>.Instance.AllowFoodInnerCollision) {
					for(int i = foodController.activeFood.Count - 1; i >= 0; i--) {
						FoodInstance instance = foodController.activeFood[i];
						
						if(instance.Object == null || instance.Object == fgo || instance.Object.destroying ) {
							continue;
						}
			
						if(foodController.CheckFoodOverlap(instance.Object, fgo)) {
							initialOvertalps.Add(instance.Object);
						}
					}
				}
				
				// After the pan's first 0.5 s, new food is flung towards the pan centre at a
				// random speed of 10 to 30.
				if(Time.time - startTime > 0.5f) {
					
					Vector3 toCenter = Vec3.New(PanTransform.position - fgo.trans.position).normalized;
					B2D.SetLinearVelocity(fgo.body.body, toCenter * Random.Range(10f, 30f));
				}
				
				if(fgo != null) {
					AttachableComponent attachment = fgo.GetComponent<AttachableComponent>();
					attachment.SetInitialOverlaps(initialOvertalps);
				}
				
				
			}
			
			
		}
	}
    /// <summary>
    /// Pulls p towards the pan centre so it lies at most PanRadius - radius/2 from it. For example,
    /// with PanRadius 5 and radius 2, r is 4, and a point 6 away moves 2 units inward.
    /// </summary>
    Vector2 SnapPositionToPan(Vector2 p, float radius)
    {
        Vector2 distance = p - Vec2.New(PanTransform.position);
        float magnitude = distance.magnitude;
        float r = PanRadius - radius * 0.5f;

        if (magnitude > r)
        {
			
            distance /= magnitude;
            distance *= (magnitude-r);
            p -= distance;
        }

        return p;
    }
	
    /// <summary>
    /// Starts from the food's world pivot centre and builds its scaled bounds there. Each active
    /// food whose bounds intersect gives a candidate point, pushed from this centre away from that
    /// food by half their summed largest sides. The new centre is the average of the candidates,
    /// and the outer loop makes only one such pass. The result is snapped inside the pan, the pivot
    /// offset is removed, and z is set to 0.
    /// </summary>
    Vector3 ComputeFoodSpawnPosition(FoodGameObject fgo)
    {
        // use foodAABBcenter for better precision
		Vector2 localPivotCenter = fgo.GetCenter();
        Vector2 worldPivotCenter = Vec2.New(fgo.trans.position) + localPivotCenter;

		// The larger scaled side serves as the radius for snapping into the pan.
		float socketSize = Mathf.Max(fgo.Instance.rootAABBSize.x, fgo.Instance.rootAABBSize.y) * fgo.Scale.x;

		Vector3 center = worldPivotCenter;
		for(int i = 0; i < 1; i ++) {
        	Bounds srcBounds = new Bounds(fgo.trans.TransformPoint(fgo.Instance.rootAABBCenter) - fgo.trans.position + center, Vec3.UnitaryMul(fgo.Instance.rootAABBSize,fgo.Scale));

	        Vector3 adjustionToOut = Vector3.zero;
	        int adjustCount = 0;
	        
	        for(int j = 0; j < foodController.activeFood.Count; j++ ) {
	        	FoodInstance activeFoodPart = foodController.activeFood[j];
	            if ((activeFoodPart.Object == null) || activeFoodPart.Object == fgo) continue;
	            FoodGameObject go = activeFoodPart.Object;

	            Bounds activeBounds = new Bounds(go.trans.TransformPoint(activeFoodPart.rootAABBCenter),Vec3.UnitaryMul(activeFoodPart.rootAABBSize, go.Scale));

	            if (srcBounds.Intersects(activeBounds))
	            {
					Vector3 extra = center + (srcBounds.center - activeBounds.center).normalized * ((Mathf.Max(activeBounds.size.x, activeBounds.size.y) + Mathf.Max(srcBounds.size.x, srcBounds.size.y)) * 0.5f);
					
					adjustionToOut += extra;
					adjustCount++;
	            }
	            
				
	        }
			if(adjustCount == 0) {
				break;
			} else {
				center = adjustionToOut/adjustCount;
			}
		}

        return Vec3.New(SnapPositionToPan(Vec2.New(center), socketSize) - localPivotCenter, 0);
    }
    float ComputeFoodSpawnScale(FoodInstance foodInstance)
    {
        if (foodInstance == null)
            return 1;

        float biggerSide = Mathf.Max(foodInstance.rootAABBSize.x, foodInstance.rootAABBSize.y);

        // Scales the food so its larger side fits the pan's diameter: with PanRadius 5 and a side
        // of 20, the result is 0.5; a null instance gives 1.
        if (biggerSide > PanRadius * 2)
        {
            return PanRadius * 2 / (biggerSide);
        }
        return 1;
    }
	
	public void OnDestroy() {
		// Start may not have run, leaving foodController unset.
		if(foodController != null) {
			foodController.OnComputeFoodSpawnScale -= ComputeFoodSpawnScale;
        	foodController.OnComputeFoodSpawnPosition -= ComputeFoodSpawnPosition;
		
			foodController.OnFoodGameObjectSpawned -= OnFoodGameObjectSpawned;
			foodController.OnFoodCollision -= OnFoodHitsWall;
		}
		
		// SimplyTouch may already be gone during teardown.
		if(SingleBehaviour<SimplyTouch>.Instance != null) {
			SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
		}
		
	}
	
	void OnDrawGizmos() {
		Gizmos.DrawWireSphere(PanTransform.position, PanRadius);
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using NativeBox2D;

/// <summary>
/// Keeps the food of the current tool: spawns it from the tray, draws it, tells the tool of its
/// collisions and sends it away to the tray, the liquid or nowhere.
/// </summary>
public class FoodController : SingleBehaviour<FoodController> {
	
	public delegate void FoodGameObjectDelegate(FoodGameObject fgo);
	public delegate void FoodInstanceDelegate(FoodInstance instance);
	public delegate float FoodSpawnScaleDelegate(FoodInstance instance);
	public delegate Vector3 FoodSpawnPositionDelegate(FoodGameObject fgo);
	public delegate void FoodCollisionDelegate(FoodGameObject fgo, Box2DCollisionLayers collisionType);
	
	public event FoodGameObjectDelegate OnFoodGameObjectSpawned;
	public event FoodInstanceDelegate OnFoodGameObjectDestroyed;
	public event FoodSpawnScaleDelegate OnComputeFoodSpawnScale;
	public event FoodSpawnPositionDelegate OnComputeFoodSpawnPosition;
	public event FoodCollisionDelegate OnFoodCollision;
	
	public FoodGameObject FoodPrefab;          // a template with FoodGameObject, B2DBody, FoodShape and a BoxCollider
	public int FoodLayer;
	public int RenderQueue = 3000;
	public int TopRenderQueue = 4000;
	public float liftOffset = 1f;
	
	[HideInInspector]
	public List<FoodInstance> activeFood = new List<FoodInstance>();
	[HideInInspector]
	public List<FoodInstance> liquidFood = new List<FoodInstance>();
	
	/// <summary>
	/// The food comes into the current tool, scaled and placed by the tool, and follows the touch if
	/// one is given.
	/// </summary>
	public FoodGameObject SpawnFood(FoodInstance instance, STTouch touch = null) {
		FoodGameObject fgo = (FoodGameObject)Instantiate(FoodPrefab);
		fgo.gameObject.layer = FoodLayer;
		fgo.trans.parent = SingleBehaviour<ToolRootController>.Instance.transform;
		fgo.Instance = instance;
		instance.Object = fgo;
		
		fgo.Scale = Vec3.Uniform(OnComputeFoodSpawnScale != null ? OnComputeFoodSpawnScale(instance) : 1f);
		fgo.trans.localScale = fgo.Scale;
		
		BoxCollider box = fgo.GetComponent<BoxCollider>();
		box.center = instance.rootAABBCenter;
		box.size = instance.rootAABBSize;
		
		FoodShape shape = fgo.GetComponent<FoodShape>();
		shape.shapeTriangles = HullTriangles(instance.OriginBlueprint.Hull);
		shape.Start();
		
		if(touch != null) {
			fgo.trans.position = touch.ScreenPositionAtDepthOnPlane(0) + Vector3.up * liftOffset - fgo.GetCenter();
			fgo.TakeTouch(touch);
		}
		if(OnComputeFoodSpawnPosition != null) {
			fgo.trans.position = OnComputeFoodSpawnPosition(fgo);
		}
		
		activeFood.Add(instance);
		if(OnFoodGameObjectSpawned != null) {
			OnFoodGameObjectSpawned(fgo);
		}
		return fgo;
	}
	
	/// <summary>
	/// Fan triangles of each outline path, three points a triangle.
	/// </summary>
	Vector2[] HullTriangles(HullData hull) {
		List<Vector2> triangles = new List<Vector2>();
		foreach(HullPath hullPath in hull.paths) {
			Vector2[] p = hullPath.path;
			for(int i = 1; i < p.Length - 1; i++) {
				triangles.Add(p[0]);
				triangles.Add(p[i]);
				triangles.Add(p[i + 1]);
			}
		}
		return triangles.ToArray();
	}
	
	void LateUpdate () {
		foreach(FoodInstance food in activeFood) {
			if(food.Object == null) {
				continue;
			}
			Matrix4x4 mtx = food.Object.trans.localToWorldMatrix;
			food.RootRender(ref mtx, food.Object.gameObject.layer, ref RenderQueue, true);
		}
	}
	
	/// <summary>
	/// Tells the tool what the food hit: the collision layer whose bit (1 << layer) is in the
	/// category bits of the other body's shape.
	/// </summary>
	public void FoodCollision(FoodGameObject fgo, IntPtr otherBody) {
		if(OnFoodCollision == null) {
			return;
		}
		foreach(B2DShape shape in FindObjectsOfType<B2DShape>()) {
			if(shape.GetComponent<B2DBody>().body != otherBody) {
				continue;
			}
			foreach(Box2DCollisionLayers layer in Enum.GetValues(typeof(Box2DCollisionLayers))) {
				if((shape.categoryBits & (1 << (int)layer)) != 0) {
					OnFoodCollision(fgo, layer);
				}
			}
			return;
		}
	}
	
	public void DestroyFoodGameObject(FoodGameObject fgo) {
		fgo.destroying = true;
		activeFood.Remove(fgo.Instance);
		fgo.Instance.Object = null;
		if(OnFoodGameObjectDestroyed != null) {
			OnFoodGameObjectDestroyed(fgo.Instance);
		}
		Destroy(fgo.gameObject);
	}
	
	/// <summary>
	/// The food, with anything attached to it, goes to the tray.
	/// </summary>
	public void SendAllFoodToTray(FoodInstance food) {
		SingleBehaviour<TrayController>.Instance.AbsorbFood(food.Object);
	}
	
	public bool CheckFoodOverlap(FoodGameObject a, FoodGameObject b) {
		Vector2 pointA, pointB;
		return B2D.TestOverLap(a.body.body, b.body.body, out pointA, out pointB);
	}
	
	public List<FoodInstance> GetToolFood() {
		return activeFood;
	}
	
	/// <summary>
	/// The food leaves the tool as liquid.
	/// </summary>
	public void MoveToLiquidFood(FoodInstance food) {
		liquidFood.Add(food);
		DestroyFoodGameObject(food.Object);
	}
}

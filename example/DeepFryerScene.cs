using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the deep-fryer tool scene: the fryer with its heat curve and smoke, a wall body
/// ringing the pan, the basket to tap, the oil surface, the heat meter and the heater.
/// </summary>
public static class DeepFryerScene
{
	public const float PanRadius = 2f;

	public static void Build()
	{
		GameObject root = Art.Object("DeepFryer", null, Vector3.zero);
		ToolRootController trc = root.AddComponent<ToolRootController>();
		trc.ToolType = ToolType.DeepFrier;
		trc.AllowFoodInnerCollision = true;

		DeepFryerController fryer = root.AddComponent<DeepFryerController>();
		fryer.PanTransform = Art.Object("Pan", root.transform, Vector3.zero).transform;
		fryer.PanRadius = PanRadius;
		fryer.HeatUpTime = 2f;
		fryer.HeatCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		// In the oil the food is held back more than in the air.
		fryer.basketAirFriction = 4f;
		fryer.basketAirRotationFriction = 6f;
		fryer.Smoke = Art.Particles("Smoke", root.transform, new Vector3(0, 1, 0));
		fryer.Smoke.playOnAwake = false;
		Wall(root.transform);

		// The basket is tapped by its handle, off to the side where the food is not.
		GameObject basket = Art.Quad("Basket", root.transform, new Vector3(-2.9f, 0.8f, 0.5f), new Vector3(1.2f, 0.4f, 1), true);
		basket.AddComponent<DeepFryerBasket>();
		Art.Quad("BasketNet", basket.transform, new Vector3(2.4f, -3.3f, 0), new Vector3(3.7f, 7.5f, 1), false);

		GameObject oil = Art.Object("Oil", root.transform, new Vector3(0, -1, 1));
		oil.AddComponent<MeshFilter>().mesh = Grid(8, 0.5f);
		oil.AddComponent<MeshRenderer>().material = Art.Blank();
		FryerOil fryerOil = oil.AddComponent<FryerOil>();
		fryerOil.BaseColor = new Color(0.9f, 0.7f, 0.2f);
		fryerOil.KeyColor = new Color(1, 1, 0.8f, 0.5f);
		fryerOil.KeyTransform = Art.Object("KeyLight", root.transform, new Vector3(2, 4, -2)).transform;
		fryerOil.KeyTransform.rotation = Quaternion.Euler(45, -30, 0);

		Art.Quad("Meter", root.transform, new Vector3(3.5f, 2, 0), new Vector3(0.6f, 0.1f, 1), false).AddComponent<DeepFryerMeter>();
		Art.Quad("Heater", root.transform, new Vector3(0, -2.2f, 0.8f), new Vector3(4, 0.2f, 1), false).AddComponent<DeepFryerHeater>();
	}

	/// <summary>A static body whose fixtures ring the pan, on the container layer.</summary>
	static void Wall(Transform parent)
	{
		GameObject wall = Art.Object("Wall", parent, Vector3.zero);
		wall.SetActive(false);
		wall.AddComponent<B2DBody>().isStatic = true;
		FoodShape shape = wall.AddComponent<FoodShape>();
		shape.categoryBits = 1 << (int)Box2DCollisionLayers.container;
		List<Vector2> tris = new List<Vector2>();
		const int n = 16;
		for (int i = 0; i < n; i++)
		{
			Vector2 a = Dir(i, n), b = Dir(i + 1, n);
			tris.AddRange(new Vector2[] { a * PanRadius, b * PanRadius, b * (PanRadius + 0.4f) });
			tris.AddRange(new Vector2[] { a * PanRadius, b * (PanRadius + 0.4f), a * (PanRadius + 0.4f) });
		}
		shape.shapeTriangles = tris.ToArray();
		wall.SetActive(true);
	}

	static Vector2 Dir(int i, int n)
	{
		return new Vector2(Mathf.Cos(i * 2 * Mathf.PI / n), Mathf.Sin(i * 2 * Mathf.PI / n));
	}

	/// <summary>A flat square grid of (n+1)² vertices in the xz plane, cell wide, facing up.</summary>
	static Mesh Grid(int n, float cell)
	{
		Vector3[] v = new Vector3[(n + 1) * (n + 1)];
		Vector3[] normals = new Vector3[v.Length];
		int[] tris = new int[n * n * 6];
		for (int z = 0; z <= n; z++)
			for (int x = 0; x <= n; x++)
			{
				v[z * (n + 1) + x] = new Vector3((x - n * 0.5f) * cell, 0, (z - n * 0.5f) * cell);
				normals[z * (n + 1) + x] = Vector3.up;
			}
		for (int z = 0, t = 0; z < n; z++)
			for (int x = 0; x < n; x++, t += 6)
			{
				int i = z * (n + 1) + x;
				tris[t] = i; tris[t + 1] = i + n + 1; tris[t + 2] = i + 1;
				tris[t + 3] = i + 1; tris[t + 4] = i + n + 1; tris[t + 5] = i + n + 2;
			}
		Mesh mesh = new Mesh();
		mesh.vertices = v;
		mesh.normals = normals;
		mesh.triangles = tris;
		return mesh;
	}
}

using UnityEngine;

/// <summary>
/// Stands in for the deep-fryer tool scene, seen from above: its physics world without gravity, the
/// fryer with its heat curve and smoke, a wall body ringing the pan, the basket to tap, the oil
/// surface, the heat meter and the heater.
/// </summary>
public static class DeepFryerScene
{
	public const float PanRadius = 2f;

	public static void Build()
	{
		GameObject root = Art.Object("DeepFryer", null, Vector3.zero);
		ToolRootController trc = root.AddComponent<ToolRootController>();
		trc.ToolType = ToolType.DeepFrier;
		Art.World(root.transform, Vector2.zero);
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
		Art.Wall("Wall", root.transform, PanRadius);

		// The basket is tapped by its handle, off to the side where the food is not.
		GameObject basket = Art.Quad("Basket", root.transform, new Vector3(-2.9f, 0.8f, 0.5f), new Vector3(1.2f, 0.4f, 1), true);
		basket.AddComponent<DeepFryerBasket>();
		Art.Quad("BasketNet", basket.transform, new Vector3(2.4f, -3.3f, 0), new Vector3(3.7f, 7.5f, 1), false);

		GameObject oil = Art.Object("Oil", root.transform, new Vector3(0, -1, 1));
		oil.AddComponent<MeshFilter>().mesh = Art.Grid(8, 0.5f);
		oil.AddComponent<MeshRenderer>().material = Art.Blank();
		FryerOil fryerOil = oil.AddComponent<FryerOil>();
		fryerOil.BaseColor = new Color(0.9f, 0.7f, 0.2f);
		fryerOil.KeyColor = new Color(1, 1, 0.8f, 0.5f);
		fryerOil.KeyTransform = Art.Object("KeyLight", root.transform, new Vector3(2, 4, -2)).transform;
		fryerOil.KeyTransform.rotation = Quaternion.Euler(45, -30, 0);

		Art.Quad("Meter", root.transform, new Vector3(3.5f, 2, 0), new Vector3(0.6f, 0.1f, 1), false).AddComponent<DeepFryerMeter>();
		Art.Quad("Heater", root.transform, new Vector3(0, -2.2f, 0.8f), new Vector3(4, 0.2f, 1), false).AddComponent<DeepFryerHeater>();
	}
}

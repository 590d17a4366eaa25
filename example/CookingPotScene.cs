using UnityEngine;

/// <summary>
/// Stands in for the cooking-pot tool scene, seen from above: its physics world without gravity, the
/// boiler with its wall body ringing the pot, the water grid that warms up and takes the food's
/// colour, the bottom and top boil particles, a swirling bubble group and the burner's glow.
/// </summary>
public static class CookingPotScene
{
	public const float PanRadius = 3f;

	public static void Build()
	{
		GameObject root = Art.Object("CookingPot", null, Vector3.zero);
		ToolRootController trc = root.AddComponent<ToolRootController>();
		trc.ToolType = ToolType.CookingPot;
		Art.World(root.transform, Vector2.zero);
		trc.AllowFoodInnerCollision = true;

		GameObject pot = Art.Object("Pot", root.transform, Vector3.zero);
		BoilerController boiler = pot.AddComponent<BoilerController>();
		boiler.PanTransform = pot.transform;
		boiler.PanRadius = PanRadius;
		boiler.MinSpeedForFeedback = 5f;
		boiler.SpeedForMaxRotation = 15f;
		boiler.CollisionRotationPivot = Art.Quad("PotBody", pot.transform, new Vector3(0, 0, 0.5f), Vector3.one * (PanRadius * 2 + 1), false).transform;
		boiler.ComponentToAttach = Art.Prefab("Attachment").AddComponent<AttachableComponent>();
		boiler.wallBody = Art.Wall("PotWall", pot.transform, PanRadius);
		boiler.BoilParticles = new ParticleSystem[] { Art.Particles("BottomBubbles", pot.transform, new Vector3(0, 0, 0.4f)) };
		boiler.BoilParticles[0].emissionRate = 20f;
		boiler.TopBoilParticles = new ParticleSystem[] { Art.Particles("TopBubbles", pot.transform, new Vector3(0, 0, -0.2f)) };
		boiler.BottomBubblesCrescendoCurve = AnimationCurve.Linear(0, 0, 1, 1);
		boiler.TopBubblesCrescendoCurve = AnimationCurve.EaseInOut(0.5f, 0, 1, 1);

		// The grid lies in its xz plane; turned so its waves rise toward the camera.
		GameObject water = Art.Object("Water", pot.transform, Vector3.zero);
		water.transform.rotation = Quaternion.Euler(-90, 0, 0);
		water.AddComponent<MeshFilter>().mesh = Art.Grid(6, PanRadius / 3);
		boiler.Water = water.AddComponent<MeshRenderer>();
		boiler.Water.material = Art.Blank();
		BoilWater boilWater = boiler.BoilWater = water.AddComponent<BoilWater>();
		boilWater.BaseColor = new Color(0.6f, 0.8f, 1f, 0.7f);
		boilWater.KeyColor = new Color(1, 1, 0.9f, 0.5f);
		boilWater.KeyTransform = Art.Object("KeyLight", pot.transform, new Vector3(2, 4, -2)).transform;
		boilWater.KeyTransform.rotation = Quaternion.Euler(45, -30, 0);
		boilWater.WarmUpCurve = AnimationCurve.Linear(0, 0, 1, 1);
		boilWater.WarmupTime = 3f;
		boilWater.MaxWaveHeight = 0.1f;

		ParticleSystem bubbles = Art.Particles("BubbleGroup", pot.transform, new Vector3(2.2f, 0, -0.1f));
		Art.Particles("BubbleGroupChild", bubbles.transform, Vector3.zero);
		bubbles.gameObject.AddComponent<BoilingBubbleGroup>().AnimateColor = true;

		GameObject heat = Art.Quad("Heat", pot.transform, new Vector3(0, 0, 1), Vector3.one * PanRadius * 2, false);
		heat.AddComponent<AnimateHeatBoiler>().ScaleCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
	}
}

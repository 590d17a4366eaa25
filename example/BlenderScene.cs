using UnityEngine;

/// <summary>
/// Stands in for the blender tool scene, seen from the side: its physics world with gravity down, the
/// juicer with its button, scanner and stream into the glass, and the water hose hanging from its tap
/// above the glass. Food comes in at the root and falls into the scanner's sweep (from x 4 leftwards,
/// y -2.5 to 0.5), onto a static floor at its bottom.
/// </summary>
public static class BlenderScene
{
	public static void Build()
	{
		GameObject root = Art.Object("Blender", null, Vector3.zero);
		ToolRootController trc = root.AddComponent<ToolRootController>();
		trc.ToolType = ToolType.Blender;
		Art.World(root.transform, new Vector2(0, -9.81f));
		// Spice items turn their emitters straight down, so they pour into the glass held above it.
		trc.TrayItemAngleOffset = 90;

		GameObject glass = Art.Object("Glass", root.transform, new Vector3(-4, -2, 0));
		glass.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2, 2);
		Liquid liquid = glass.AddComponent<Liquid>();
		liquid.Body = Art.Quad("LiquidBody", glass.transform, new Vector3(0, -1, 0), new Vector3(1.4f, 1.8f, 1), false).renderer;

		GameObject button = Art.Quad("JuicerButton", root.transform, new Vector3(3, -3.5f, -1), Vector3.one, true);
		JuicerController juicer = button.AddComponent<JuicerController>();
		juicer.MixLimit = Art.Object("MixLimit", root.transform, new Vector3(0, 0.5f, 0)).transform;
		Art.Object("FoodScaner", root.transform, new Vector3(4, -1, 0)).AddComponent<FoodScaner>();
		GameObject floor = Art.Object("Floor", root.transform, new Vector3(0.5f, -2.5f, 0));
		floor.AddComponent<B2DBody>().isStatic = true;
		floor.AddComponent<FoodShape>().shapeTriangles = Art.Box(3.5f, 0.2f);
		GameObject stream = Art.Quad("LiquidStream", root.transform, new Vector3(-4, 0, 0), new Vector3(0.2f, 2, 1), false);
		stream.AddComponent<LiquidStream>().Liquid = liquid;

		Hose(root.transform, liquid);
	}

	/// <summary>The hose, hanging from its tap at (-4, 6) by a spring, and the joint trailing it.</summary>
	static void Hose(Transform root, Liquid liquid)
	{
		Transform tap = Art.Object("Tap", root, new Vector3(-4, 6, 0)).transform;
		GameObject go = Art.Object("Hose", root, new Vector3(-4, 2.5f, 0));
		// Looking at the tap turns the collider's z up.
		go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
		SpringJoint spring = go.AddComponent<SpringJoint>();
		Hose hose = go.AddComponent<Hose>();
		spring.spring = hose.Spring;
		spring.damper = hose.Damper;
		spring.maxDistance = hose.SpringMaxDistance;
		hose.LookAt = tap;
		hose.NozzleTip = Art.Object("NozzleTip", go.transform, new Vector3(0, -1, 0)).transform;
		ParticleSystem spray = Art.Particles("Spray", hose.NozzleTip, Vector3.zero);
		spray.gameObject.SetActive(false);
		hose.SprayParticlesTransform = spray.transform;
		hose.Liquid = liquid;
		hose.MovementXBounds = 1;
		hose.ConeWidth = 1.5f;
		hose.HighestY = 2.5f;
		hose.LowestY = 0.5f;

		HoseJoint joint = Art.Object("HoseJoint", root, new Vector3(-4, 4.3f, 0)).AddComponent<HoseJoint>();
		joint.Follow = go.transform;
		joint.LerpSpeed = 10;
	}
}

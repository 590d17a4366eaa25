using UnityEngine;

/// <summary>
/// The butter in the frying-pan scene, with its helpers: the square body dragged in the plane z = 0, its
/// look and trail (under a holder turned so that local (-x, 0.5, -y) lies on the body at x, y),
/// the burn colour and the heat.
/// </summary>
public static class ButterSetup
{
	public static void Add(Transform panRoot)
	{
		Transform pan = panRoot.GetComponentInChildren<FryingPanController>().PanTransform;
		GameObject inPan = Art.Object("ButterInPan", panRoot, Vector3.zero);
		inPan.transform.localRotation = Quaternion.Euler(90, 180, 0);

		GameObject body = Art.Object("Butter", pan, new Vector3(1, 0.5f, 0));
		body.AddComponent<B2DBody>();
		body.AddComponent<FoodShape>().shapeTriangles = Art.Box(0.5f, 0.5f);
		Butter butter = body.AddComponent<Butter>();
		butter.ButterMeltDuration = 10;
		butter.MeltingCurve = AnimationCurve.EaseInOut(0, 1, 1, 0);
		butter.butterObject = Art.Quad("ButterObject", inPan.transform, Vector3.zero, Vector3.one, false);
		butter.bubblesParticleSystem = Art.Particles("ButterBubbles", butter.butterObject.transform, Vector3.zero);
		butter.bubblesParticleSystem.emissionRate = 25;
		butter.trailObject = Art.Object("ButterTrail", inPan.transform, Vector3.zero);
		TimeTrailRenderer trail = butter.trailObject.AddComponent<TimeTrailRenderer>();
		trail.widths = new float[] { 0.6f, 0.2f };
		trail.colors = new Color[] { new Color(1, 0.9f, 0.4f, 0.8f), new Color(1, 0.9f, 0.4f, 0) };
		butter.butterLookAtPos = Art.Object("ButterLookAt", inPan.transform, new Vector3(0, 0.5f, -3)).transform;
		butter.BubbleMovement = panRoot.GetComponentInChildren<PanBubbles>();

		ButterColor color = Art.Object("ButterColor", panRoot, Vector3.zero).AddComponent<ButterColor>();
		color.ButterStartColor = new Color(1, 0.9f, 0.4f);
		color.ButterEndColor = new Color(0.45f, 0.25f, 0.05f);
		color.ButterColorCurve = AnimationCurve.Linear(0, 0, 1, 1);
		color.TimeToBurn = 40;
		ParticleSystem smoke = Art.Particles("ButterSmoke", pan, new Vector3(0, 0, 0.3f));
		smoke.gameObject.AddComponent<AnimateButterColor>().ParticleSystem = smoke;
		AnimateHeat heat = Art.Quad("Heat", pan, new Vector3(0, 0, 0.3f), new Vector3(4, 4, 1), false).AddComponent<AnimateHeat>();
		heat.ScaleCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		heat.ButterColor = color;
	}
}

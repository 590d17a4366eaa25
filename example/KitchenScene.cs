using UnityEngine;

/// <summary>
/// Stands in for the kitchen scene: the camera, GUI, tray and food services, and the tool loader
/// that starts the character view.
/// </summary>
public static class KitchenScene
{
	public static void Build()
	{
		GameObject cam = Art.Object("Main Camera", null, new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		TitleScene.Services(cam.AddComponent<Camera>());
		Art.Sounds(Art.Object("Audio", null, Vector3.zero).AddComponent<GameAudioHub>());
		TitleScene.Music("KitchenTheme", "ToolTheme");
		Art.Effects(Art.Object("Particles", null, Vector3.zero).AddComponent<ParticleHub>());

		GameObject fadePlane = Art.Quad("FadePlane", cam.transform, new Vector3(0, 0, 1), new Vector3(3, 3, 1), false);
		GameObject gui = Art.Object("GUI", null, Vector3.zero);
		FadeQuad fade = gui.AddComponent<FadeQuad>();
		fade.FadeTransforms = new Transform[] { fadePlane.transform };
		fade.LerpTime = 0.5f;
		GUIController controller = gui.AddComponent<GUIController>();
		controller.TitleScene = Scenes.Title;
		GameObject back = Art.Quad("BackButton", cam.transform, new Vector3(-5, 3.5f, 10), Vector3.one, true);
		back.AddComponent<BackButton>().ToolScene = Scenes.CharacterView;
		GameObject trayButton = Art.Quad("TrayButton", cam.transform, new Vector3(5, -3.5f, 10), Vector3.one, true);
		controller.trayButton = trayButton.AddComponent<TrayButton>();
		controller.trayButton.RubberCurve = AnimationCurve.Linear(0, 0, 1, 1);

		Tray();
		Food();
		Art.Object("Limiter", null, Vector3.zero).AddComponent<SimplyLimiter>();
		GameObject tools = Art.Object("Tools", null, Vector3.zero);
		ToolLoader loader = tools.AddComponent<ToolLoader>();
		loader.CharacterViewScene = Scenes.CharacterView;
		loader.FryingPanScene = Scenes.FryingPan;
		loader.CookingPotScene = Scenes.CookingPot;
		loader.DeepFrierScene = Scenes.DeepFryer;
		loader.BlenderScene = Scenes.Blender;
		loader.DefaultScene = Scenes.CharacterView;
		tools.AddComponent<GameController>();
		Art.Object("Ground", null, new Vector3(0, -4, 0)).AddComponent<GroundMarker>();
		GameObject clock = Art.Object("Clock", null, new Vector3(6, 4, 12));
		Clock arms = clock.AddComponent<Clock>();
		arms.hoursArm = Art.Object("HoursArm", clock.transform, Vector3.zero).transform;
		arms.minutesArm = Art.Object("MinutesArm", clock.transform, Vector3.zero).transform;
		KitchenExtras.Add();
	}

	/// <summary>
	/// The tray: a shelf below the view with three plates and two spice items (salt, lemon), seen by
	/// the tray camera. The shelf's board is a child, so what lies on the shelf keeps its own scale.
	/// </summary>
	static void Tray()
	{
		GameObject tray = Art.Object("Tray", null, Vector3.zero);
		TrayController controller = tray.AddComponent<TrayController>();
		GameObject shelf = Art.Object("TrayShelf", tray.transform, new Vector3(0, -7, 0));
		controller.TrayShelf = shelf.transform;
		controller.TrayCollider = Art.Quad("TrayBoard", shelf.transform, Vector3.zero, new Vector3(12, 2.5f, 1), true).collider;
		controller.OpenOffset = new Vector3(0, 3, 0);
		controller.FoodAbsorbCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		TrayFood trayFood = Art.Prefab("TrayFood").AddComponent<TrayFood>();
		trayFood.gameObject.AddComponent<MeshFilter>();
		trayFood.gameObject.AddComponent<BoxCollider>();
		Art.Quad("Shadow", trayFood.transform, Vector3.zero, Vector3.one, false).AddComponent<TrayShadow>();
		controller.Plates = new TrayPlate[3];
		for (int i = 0; i < 3; i++)
		{
			controller.Plates[i] = Art.Object("Plate" + i, shelf.transform, new Vector3(-4 + 2.5f * i, 0, -0.1f)).AddComponent<TrayPlate>();
			controller.Plates[i].TrayFoodPrefab = trayFood;
		}
		Spice("Salt", SpiceTaste.SALT, shelf.transform, 3.5f);
		Spice("Lemon", SpiceTaste.LEMON, shelf.transform, 5f);
		GameObject trayCam = Art.Object("TrayCamera", null, new Vector3(0, 0, -10));
		trayCam.AddComponent<TrayCamera>().Cam = trayCam.AddComponent<Camera>();
	}

	/// <summary>
	/// A spice item on the shelf; its pour and burst emitters sit at its top, which turns down when
	/// it is poured. The lemon squeezes with a "Squeeze" clip.
	/// </summary>
	static void Spice(string name, SpiceTaste taste, Transform shelf, float x)
	{
		GameObject go = Art.Quad(name, shelf, new Vector3(x, 0, -0.3f), Vector3.one * 0.7f, true);
		TrayItem item = go.AddComponent<TrayItem>();
		item.taste = taste;
		item.particleSystem = Art.Particles(name + "Pour", go.transform, new Vector3(0, 0.5f, 0));
		item.particleSystem.playOnAwake = false;
		item.particleSystem.gameObject.AddComponent<ParticleDelegate>();
		item.burstParticleSystem = Art.Particles(name + "Burst", go.transform, new Vector3(0, 0.5f, 0));
		item.burstParticleSystem.playOnAwake = false;
		item.ShakeSoundEffect = go.AddComponent<SAEffect>();
		item.ShakeSoundEffect.Clip = Art.Clip(name + "Shake", 0.3f);
		item.UseSplat = true;
		item.SplatColor = taste == SpiceTaste.LEMON ? Color.yellow : Color.white;
		item.LiquidColor = item.SplatColor;
		if (taste != SpiceTaste.LEMON)
			return;
		item.LemonMinDrop = 1;
		item.LemonMaxDrop = 3;
		item.LemonAnimation = go.AddComponent<Animation>();
		item.LemonAnimation.playAutomatically = false;
		AnimationClip squeeze = new AnimationClip();
		squeeze.name = "Squeeze";
		squeeze.length = 0.5f;
		item.LemonAnimation.AddClip(squeeze, "Squeeze");
	}

	/// <summary>The food controller with the prefab every food in a tool is made from.</summary>
	static void Food()
	{
		FoodController food = Art.Object("Food", null, Vector3.zero).AddComponent<FoodController>();
		food.FoodLayer = 8;
		GameObject prefab = Art.Prefab("Food");
		prefab.AddComponent<B2DBody>();
		prefab.AddComponent<FoodShape>();
		prefab.AddComponent<BoxCollider>();
		food.FoodPrefab = prefab.AddComponent<FoodGameObject>();
	}
}

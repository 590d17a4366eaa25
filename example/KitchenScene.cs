using UnityEngine;

/// <summary>
/// Stands in for the kitchen scene: the camera, GUI, tray, food and physics services, and the tool
/// loader that starts the character view.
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
		Art.Object("Physics", null, Vector3.zero).AddComponent<B2DWorld>();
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
	}

	/// <summary>The tray: a shelf below the view with three plates, seen by the tray camera.</summary>
	static void Tray()
	{
		GameObject tray = Art.Object("Tray", null, Vector3.zero);
		TrayController controller = tray.AddComponent<TrayController>();
		GameObject shelf = Art.Quad("TrayShelf", tray.transform, new Vector3(0, -7, 0), new Vector3(12, 2.5f, 1), true);
		controller.TrayShelf = shelf.transform;
		controller.TrayCollider = shelf.collider;
		controller.OpenOffset = new Vector3(0, 3, 0);
		controller.FoodAbsorbCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		TrayFood trayFood = Art.Prefab("TrayFood").AddComponent<TrayFood>();
		trayFood.gameObject.AddComponent<MeshFilter>();
		trayFood.gameObject.AddComponent<BoxCollider>();
		Art.Object("Shadow", trayFood.transform, Vector3.zero).AddComponent<TrayShadow>();
		controller.Plates = new TrayPlate[3];
		for (int i = 0; i < 3; i++)
		{
			controller.Plates[i] = Art.Object("Plate" + i, shelf.transform, new Vector3(-0.3f + 0.3f * i, 0, -0.1f)).AddComponent<TrayPlate>();
			controller.Plates[i].TrayFoodPrefab = trayFood;
		}
		GameObject trayCam = Art.Object("TrayCamera", null, new Vector3(0, 0, -10));
		trayCam.AddComponent<TrayCamera>().Cam = trayCam.AddComponent<Camera>();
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

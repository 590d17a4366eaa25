using UnityEngine;

/// <summary>
/// Stands in for the frying-pan tool scene, seen from above: its physics world without gravity, the
/// pan's centre, a static wall body ringing it on the container layer, the pan art wobbling on its
/// pivot with the bubbles, the frying sounds and the warm-up blend, and a tool shelf.
/// </summary>
public static class FryingPanScene
{
	public const float PanRadius = 2.5f;

	public static void Build()
	{
		GameObject root = Art.Object("FryingPan", null, Vector3.zero);
		ToolRootController trc = root.AddComponent<ToolRootController>();
		trc.ToolType = ToolType.FryingPan;
		Art.World(root.transform, Vector2.zero);
		trc.AllowFoodInnerCollision = true;
		// Spice items poured over the pan tilt forward and hang in front of the food.
		trc.TrayItemAngleOffset = 30;
		trc.TrayItemDepthOffset = -1;
		trc.TrayItemDownScale = 0.8f;

		Transform pan = Art.Object("Pan", root.transform, new Vector3(0, -1, 0)).transform;
		Transform pivot = Art.Object("PanPivot", pan, Vector3.zero).transform;
		GameObject art = Art.Quad("PanArt", pivot, new Vector3(0, 0, 0.5f), new Vector3(2 * PanRadius + 1, 2 * PanRadius + 1, 1), false);
		CookingPanBlender blender = art.AddComponent<CookingPanBlender>();
		blender.WarmupCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		PanBubbles bubbles = Art.Object("PanBubbles", pivot, new Vector3(0, 0, 0.4f)).AddComponent<PanBubbles>();

		FryingPanController controller = root.AddComponent<FryingPanController>();
		controller.PanTransform = pan;
		controller.PanRadius = PanRadius;
		controller.CollisionRotationPivot = pivot;
		// A touch at the centre pushes at the feedback threshold, at the rim harder, so it wobbles.
		controller.MinSpeedForFeedback = 5;
		controller.SpeedForMaxRotation = 30;
		controller.MaxRotationOnCollision = 5;
		controller.wallBody = Art.Wall("PanWall", pan, PanRadius);
		controller.ComponentToAttach = Art.Object("Attachment", root.transform, Vector3.zero).AddComponent<AttachableComponent>();
		controller.MovableBubbles = new PanBubbles[] { bubbles };

		FryinPanSoundFX sound = root.AddComponent<FryinPanSoundFX>();
		sound.FryingLoopCrescendoCurve = AnimationCurve.Linear(0, 0, 1, 1);
		sound.introLoopCrescendoDuration = 3;
		sound.SoundLoopPosition = pan;

		GameObject shelf = Art.Quad("ToolShelf", root.transform, new Vector3(-6, 0.5f, 1), new Vector3(2, 1, 1), true);
		shelf.AddComponent<STColliderButton>().Priority = TouchPriority.SHELVES;
		shelf.AddComponent<ShelfController>();
		ButterSetup.Add(root.transform);
	}
}

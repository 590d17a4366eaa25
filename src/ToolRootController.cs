using UnityEngine;

/// <summary>
/// The root of a tool scene: its settings for the food inside it, and the tool's removal when
/// another one is loaded.
/// </summary>
public class ToolRootController : SingleBehaviour<ToolRootController> {
	public ToolType ToolType;
	public bool AllowFoodInnerCollision;

	public float TrayItemAngleOffset;
	public float TrayItemDepthOffset;
	public float TrayItemDownScale = 1f;

	// Damping of food in the air, applied above the thresholds.
	public float airRotationFriction = 2;
	public float airFriction = 1;
	public float airRotationFrictionThreshold = 0.2f;
	public float airFrictionThreshold = 0.1f;

	/// <summary>
	/// The food in the tool goes first, so the food controller lets it go, then the tool itself.
	/// </summary>
	public void DestroyTool() {
		FoodController foodController = SingleBehaviour<FoodController>.Instance;
		for(int i = foodController.activeFood.Count - 1; i >= 0; i--)
			foodController.DestroyFoodGameObject(foodController.activeFood[i].Object);
		Destroy(gameObject);
	}
}

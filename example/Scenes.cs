using UnityEngine;

/// <summary>
/// The scene names the game uses, each registered with the builder that stands in for its scene
/// file.
/// </summary>
public static class Scenes
{
	public const string Title = "TitleScene";
	public const string Loading = "LoadingScene";
	public const string Kitchen = "KitchenScene";
	public const string CharacterView = "CharacterViewScene";
	public const string FryingPan = "FryingPanScene";
	public const string CookingPot = "CookingPotScene";
	public const string DeepFryer = "DeepFryerScene";
	public const string Blender = "BlenderScene";

	public static void Register()
	{
		EngineHost.RegisterScene(Title, TitleScene.Build);
		EngineHost.RegisterScene(Loading, LoadingScene.Build);
		EngineHost.RegisterScene(Kitchen, KitchenScene.Build);
		EngineHost.RegisterScene(CharacterView, CharacterViewScene.Build);
		EngineHost.RegisterScene(FryingPan, FryingPanScene.Build);
		EngineHost.RegisterScene(CookingPot, CookingPotScene.Build);
		EngineHost.RegisterScene(DeepFryer, DeepFryerScene.Build);
		EngineHost.RegisterScene(Blender, BlenderScene.Build);
	}

	/// <summary>Registers the scenes and loads the first, as the engine does at launch.</summary>
	public static void Start(string scene)
	{
		Register();
		Application.LoadLevel(scene);
		EngineHost.Frame();
	}
}

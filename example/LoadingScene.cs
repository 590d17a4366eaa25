using UnityEngine;

/// <summary>
/// Stands in for the loading scene: the character loader and the pepper particles.
/// </summary>
public static class LoadingScene
{
	public static void Build()
	{
		Art.Object("Main Camera", null, Vector3.zero).AddComponent<Camera>();
		Art.Object("Loader", null, Vector3.zero).AddComponent<CharacterLoader>().KitchenScene = Scenes.Kitchen;
		GameObject pepper = Art.Object("LoaderParticles", null, new Vector3(0, 0, 5));
		LoaderParticles loader = pepper.AddComponent<LoaderParticles>();
		loader.pepperPS = Art.Particles("Pepper", pepper.transform, Vector3.zero);
		loader.pepperPS.playOnAwake = false;
		// One shake's worth: the game plays it and never stops it.
		loader.pepperPS.loop = false;
		loader.pepperPS.duration = 0.5f;
		// The loader's clip shakes the pepper at its start.
		AnimationClip shake = new AnimationClip();
		shake.name = "PepperShake";
		shake.length = 1f;
		shake.AddEvent(new AnimationEvent { time = 0f, functionName = "Pepper" });
		pepper.AddComponent<Animation>().clip = shake;
	}
}

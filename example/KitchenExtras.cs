using UnityEngine;

/// <summary>
/// The kitchen scene's serving parts: pooling, render queue, textures, the slice splash and the device filter.
/// </summary>
public static class KitchenExtras
{
	public static void Add()
	{
		Pools();
		RenderQueue("Window", new Vector3(-4, 2, 15), 3010, 0, 1);
		RenderQueue("Steam", new Vector3(0, 1, 5), 2000, 4000, 2);
		Textures();
		SliceSplash();
		// A slow device model whose filter caps the particles.
		Object.FindObjectOfType<SimplyLimiter>().Filters = new DeviceLockFilter[] { new DeviceLockFilter { DeviceModel = "iPod4,1", LimitParticles = true } };
	}

	/// <summary>One trail for a dragged food, and three bubble emitters capped by the device filter.</summary>
	static void Pools()
	{
		TrailPool trails = Art.Object("TrailPool", null, Vector3.zero).AddComponent<TrailPool>();
		GameObject trail = Art.Prefab("Trail");
		trail.AddComponent<TrailRenderer>();
		trails.Prefab = trail.AddComponent<PoolableTrail>();
		NullTrailPoolable nullTrail = Art.Object("NullTrail", trails.transform, Vector3.zero).AddComponent<NullTrailPoolable>();
		nullTrail.Pool = trails;
		trails.NullInstance = nullTrail;

		Pool bubbles = Art.Object("BubblePool", null, Vector3.zero).AddComponent<Pool>();
		GameObject bubble = Art.Prefab("Bubbles");
		bubble.AddComponent<ParticleSystem>().playOnAwake = false;
		bubble.AddComponent<LimitParticles>();
		bubbles.Prefab = bubble.AddComponent<PoolableParticles>();
		bubbles.AmountOfObjects = 3;
		bubbles.NullInstance = Art.Object("NullBubbles", bubbles.transform, Vector3.zero).AddComponent<NullBubblesPoolable>();
	}

	static void RenderQueue(string name, Vector3 position, int materialQueue, int queue, int offset)
	{
		GameObject go = Art.Quad(name, null, position, new Vector3(3, 2, 1), false);
		go.renderer.material.renderQueue = materialQueue;
		SetRenderQuque set = go.AddComponent<SetRenderQuque>();
		set.RenderQueue = queue;
		set.Offset = offset;
	}

	static void Textures()
	{
		ProxyTexture wall = ScriptableObject.CreateInstance<ProxyTexture>();
		wall.TextureName = "Textures/KitchenWall";
		ProxyTexture floor = ScriptableObject.CreateInstance<ProxyTexture>();
		floor.TextureName = "Textures/KitchenFloor";
		Art.Object("Textures", null, Vector3.zero).AddComponent<TextureController>().Textures = new ProxyTexture[] { wall, floor };
		Art.Quad("Wall", null, new Vector3(0, 0, 30), new Vector3(40, 30, 1), false).AddComponent<UseProxyTexture>().Texture = wall;
	}

	/// <summary>The hub's slice splash: a half second clip that shows the slice while it plays.</summary>
	static void SliceSplash()
	{
		GameObject splash = Art.Prefab("SliceSplash");
		SliceSplashEffect effect = splash.AddComponent<SliceSplashEffect>();
		effect.AnimationClip = new AnimationClip();
		effect.AnimationClip.name = "Splash";
		effect.AnimationClip.length = 0.5f;
		effect.animation = splash.AddComponent<Animation>();
		effect.animation.AddClip(effect.AnimationClip, "Splash");
		effect.SliceRoot = Art.Object("Slice", splash.transform, Vector3.zero).transform;
		effect.SliceRoot.localScale = Vector3.zero;
		Object.FindObjectOfType<ParticleHub>().SliceSplash = effect;
	}
}

/*
 * Checks the kitchen's shared services after a fresh scene and two frames. They are ParticleHub's
 * lazy cloning and FireEffect overloads, a device-dependent particle cap, the loader's pepper
 * event, Pool and TrailPool ownership with their null instances, the clock arms and render-queue
 * banding. Texture loading and two small helpers, Vec3.Print and the platform define symbols, are
 * checked as well. Kitchen returns the hub singleton, and tests that need other objects look them
 * up by name through Commands.
 */
using System;
using NorvoRa;
using UnityEngine;
using Xunit;

/// <summary>The kitchen's serving parts: particles, pools, clock, render queue, textures and the math helpers.</summary>
public class KitchenPartsTests
{
	static ParticleHub Kitchen()
	{
		Play.Start(Scenes.Kitchen);
		Play.Input("frames 2");
		return SingleBehaviour<ParticleHub>.Instance;
	}

	[Fact]
	public void HubClonesAnEffectOnceFiresItsOverloadsAndStopsThemWhenAToolIsDestroyed()
	{
		ParticleHub hub = Kitchen();
		ParticleEffect prefab = hub.CombineEffect;
		// The field is passed by ref so the first call can replace the prefab with a clone
		// parented to the hub, and later calls reuse that clone.
		hub.FireEffect(ref hub.CombineEffect, Vector3.one);
		ParticleEffect clone = hub.CombineEffect;
		Assert.NotSame(prefab, clone);
		Assert.Same(hub.transform, clone.transform.parent);
		hub.FireEffect(ref hub.CombineEffect, Vector3.one);
		Assert.Same(clone, hub.CombineEffect);
		hub.FireEffect(ref hub.FoodSmoke, Vector3.zero, 3);
		Assert.True(Play.Printed("particles emit: 3 on FoodSmoke(Clone)"));
		hub.FireEffect(ref hub.Slice, Vector3.zero, Vector3.right, 2.9f);
		hub.FireEffect(ref hub.BoilingSmoke, Vector3.zero, Quaternion.identity, Color.red);
		// The CombineEffect play is logged only after the second frame, not the first.
		Play.Input("frames 1");
		Assert.False(Play.Printed("particles play: CombineEffect(Clone)"));
		Play.Input("frames 1");
		Assert.True(Play.Printed("particles play: CombineEffect(Clone)"));
		Assert.True(Play.Printed("particles emit: 2 on Slice(Clone)"));
		Assert.True(Vector3.Distance(Vector3.up, hub.Slice.transform.up) < 1e-4f);
		Assert.Equal(Color.red, hub.BoilingSmoke.transform.GetChild(0).particleSystem.startColor);
		// Switching tool must stop effects that are still playing.
		Play.Input("tool CookingPot");
		Assert.False(hub.CombineEffect.particleSystem.isPlaying);
		Assert.False(hub.BoilingSmoke.particleSystem.isPlaying);
	}

	[Fact]
	public void SliceSplashShowsTheSliceForItsClipAtDoubleSpeed()
	{
		ParticleHub hub = Kitchen();
		hub.FireEffect(ref hub.SliceSplash, Vector3.zero, Color.red, Quaternion.identity);
		Transform slice = hub.SliceSplash.transform.GetChild(0);
		// The slice child is at full scale 10 frames in and at zero scale by 20 frames.
		Play.Input("frames 10");
		Assert.Equal(Vector3.one, slice.localScale);
		Play.Input("frames 10");
		Assert.Equal(Vector3.zero, slice.localScale);
	}

	[Fact]
	public void ParticlesAreCappedOnlyOnADeviceWhoseFilterSaysSo()
	{
		Kitchen();
		// The default device keeps 1000 bubbles; the second scene, set to a model the filter
		// lists, caps them at 5.
		Assert.Equal(1000, Commands.Find("Bubbles(Clone)").particleSystem.maxParticles);
		Play.Start(Scenes.Kitchen);
		EngineHost.SetDeviceModel("iPod4,1");
		Play.Input("frames 2");
		Assert.Equal(5, Commands.Find("Bubbles(Clone)").particleSystem.maxParticles);
	}

	[Fact]
	public void LoaderShakesThePepperOnItsAnimationEvent()
	{
		Play.Start(Scenes.Loading);
		Play.Input("frames 1");
		Assert.True(Play.Printed("particles play: Pepper"));
	}

	[Fact]
	public void PoolHandsOutFreeInstancesThenItsNullInstanceAndFreesOnlyForTheOwner()
	{
		Kitchen();
		Pool pool = Commands.Find("BubblePool").GetComponent<Pool>();
		GameObject a = Commands.Find("Window"), b = Commands.Find("Steam"), c = Commands.Find("Wall");
		// Two free instances go to a and b, so c gets NullInstance; disposing with the wrong owner
		// b frees nothing, while disposing with a frees first for c.
		Poolable first = pool.GetInstance(a);
		Assert.Same(pool.transform, first.transform.parent);
		Assert.NotSame(first, pool.GetInstance(b));
		Assert.NotSame(pool.NullInstance, pool.GetInstance(b));
		Assert.Same(pool.NullInstance, pool.GetInstance(c));
		pool.DisposeInstance(first, b);
		Assert.Same(pool.NullInstance, pool.GetInstance(c));
		pool.DisposeInstance(first, a);
		Assert.Same(first, pool.GetInstance(c));
		Assert.Same(c, first.Owner);
		Assert.Null(pool.NullInstance.Owner);
	}

	[Fact]
	public void TrailIsSizedFromItsFoodFreedTheFirstFrameNobodyMovesItThenPickedUpByTheNullTrail()
	{
		Kitchen();
		FoodGameObject tomato = Commands.Food("Tomato");
		FoodGameObject carrot = Commands.Food("Carrot");
		TrailPool pool = Commands.Find("TrailPool").GetComponent<TrailPool>();
		PoolableTrail trail = (PoolableTrail)pool.GetInstance(tomato.gameObject);
		// Trail width is the food's root AABB width times its x scale times 0.8.
		Assert.Equal(tomato.Instance.rootAABBSize.x * tomato.Scale.x * 0.8f, trail.GetComponent<TrailRenderer>().startWidth, 4);
		// The only real trail is taken, so the carrot gets the null trail.
		NullTrailPoolable none = (NullTrailPoolable)pool.GetInstance(carrot.gameObject);
		// Moving the trail keeps it owned for the next frame; the frame after that, with no move,
		// frees it, and the null trail's next UpdatePosition returns the freed trail.
		trail.UpdatePosition(Vector3.one);
		Assert.Same(none, none.UpdatePosition(Vector3.zero));
		Play.Input("frames 1");
		Assert.Same(tomato.gameObject, trail.Owner);
		Play.Input("frames 1");
		Assert.Null(trail.Owner);
		Assert.Same(trail, none.UpdatePosition(Vector3.zero));
	}

	[Fact]
	public void ClockArmsShowTheMachinesTimeAndTickEachSecond()
	{
		DateTime before = DateTime.Now;
		Kitchen();
		DateTime after = DateTime.Now;
		Transform hours = Commands.Find("HoursArm").transform, minutes = Commands.Find("MinutesArm").transform;
		// The minute arm turns 6 degrees a minute; before and after bracket the scene start, so
		// either minute passes.
		int minute = Mathf.RoundToInt(minutes.eulerAngles.z) % 360;
		Assert.True(minute == before.Minute * 6 || minute == after.Minute * 6);
		Assert.True(Mathf.Abs(HourAngle(before) - hours.eulerAngles.z % 360f) < 0.6f || Mathf.Abs(HourAngle(after) - hours.eulerAngles.z % 360f) < 0.6f);
		hours.eulerAngles = new Vector3(0, 0, 200);
		// An angle set by hand survives 30 frames and changes within 61, so the arms are rewritten
		// on a tick rather than every frame.
		Play.Input("frames 30");
		Assert.Equal(200f, hours.eulerAngles.z, 2);
		Play.Input("frames 31");
		Assert.NotEqual(200f, hours.eulerAngles.z, 2);
	}

	static float HourAngle(DateTime t)
	{
		// 30 degrees an hour plus half a degree a minute; 3:30 gives (3 + 0.5) × 30 = 105.
		return (t.Hour % 12 + t.Minute / 60f) * 30f % 360f;
	}

	[Fact]
	public void RenderQueueComesFromTheSetQueuePlusOffsetAndProxyTexturesLoad()
	{
		Kitchen();
		Assert.Equal(4002, Commands.Find("Steam").renderer.material.renderQueue);
		Assert.Equal("Textures/KitchenWall", Commands.Find("Wall").renderer.material.mainTexture.name);
	}

	[Fact]
	public void MaterialQueueRoundsDownToItsBandStart()
	{
		Kitchen();
		// Each queue drops to the start of its band, then Offset 5 is added: 999→0, 1000→1000,
		// 2449→2000, 2450 and 2999→2450, 4010→4000.
		int[] queues = { 999, 1000, 2449, 2450, 2999, 4010 };
		int[] expected = { 5, 1005, 2005, 2455, 2455, 4005 };
		Renderer[] renderers = new Renderer[queues.Length];
		for (int i = 0; i < queues.Length; i++)
		{
			renderers[i] = Art.Quad("Probe" + i, null, Vector3.zero, Vector3.one, false).renderer;
			renderers[i].material.renderQueue = queues[i];
			renderers[i].gameObject.AddComponent<SetRenderQuque>().Offset = 5;
		}
		Play.Input("frames 1");
		for (int i = 0; i < queues.Length; i++)
			Assert.Equal(expected[i], renderers[i].material.renderQueue);
	}

	[Fact]
	public void Vec3PrintLogsTheVectors()
	{
		// Clearing first and then routing engine output into Play.Lines leaves only this call's
		// log line to match.
		Play.Lines.Clear();
		EngineHost.Output = Play.Lines.Add;
		Vec3.Print(new Vector3[] { new Vector3(1, 2, 3) });
		Assert.True(Play.Printed("log: Vector3 Length: 1\n( 1 , 2 , 3 ) "));
	}

	[Fact]
	public void APlatformHasItsDefineSymbolAndOneMissingFromTheMapGetsUnknownsEmptyOne()
	{
		Assert.Equal("TELVELIX_KINDLE_FREE_TIME", Platform.KindleFreeTime.ToDefineSymbol());
		// A platform value outside the map gets the unknown entry's empty symbol.
		Assert.Equal("", ((Platform)99).ToDefineSymbol());
	}
}

/*
 * Drives the kitchen scene through Play's scripted input to check the cooking pot. It covers the
 * warm-up of boiling, particles, heat and loop volume, and how coloured food tints the water and
 * hands the tint over when that food leaves. It also covers the splashes, ripples and force field
 * that stirring produces, and the force grid's cell layout, per-frame cap and decay. Each test
 * starts a fresh scene through Pot, which waits five frames, switches tool and waits two more, so
 * frame counts in every test run from there. Stir, Near and Tint supply the mouse path, the colour
 * comparison and the expected tinted colour that several tests share.
 */
using UnityEngine;
using Xunit;

/// <summary>The cooking pot, loaded into the kitchen by the tool line, with food and the mouse.</summary>
public class CookingPotTests
{
	/// <summary>
	/// The pot is reached through the frying-pan controller's singleton slot cast to
	/// BoilerController, so the cast throws unless that slot holds a BoilerController once the tool
	/// line has run.
	/// </summary>
	static BoilerController Pot()
	{
		Play.Start(Scenes.Kitchen);
		Play.Input("frames 5", "tool CookingPot", "frames 2");
		return (BoilerController)SingleBehaviour<FryingPanController>.Instance;
	}

	/// <summary>Presses 2.5 units right of the centre and stirs a full turn anticlockwise, fast.</summary>
	static void Stir()
	{
		// 678 is 512 + 166, so the press starts on the stirring circle at angle zero, with (512,
		// 384) as the centre and 166 pixels as the 2.5-unit radius.
		Play.Input("mouse 678 384 down");
		// Twenty-one steps of 0.3 radians end at 6.3, just past a full turn; the first step, at
		// 0.3, moves to roughly (671, 433).
		for (int i = 1; i <= 21; i++)
			Play.Input(string.Format("mouse {0:0} {1:0} move", 512 + 166 * Mathf.Cos(i * 0.3f), 384 + 166 * Mathf.Sin(i * 0.3f)));
	}

	/// <summary>
	/// Sums the absolute differences of all four channels against 0.01, so a gap of 0.003 in each
	/// of r, g, b and a (0.012 in total) already fails.
	/// </summary>
	static void Near(Color expected, Color actual)
	{
		Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) + Mathf.Abs(expected.a - actual.a) < 0.01f, expected + " != " + actual);
	}

	/// <summary>
	/// The expected tinted water takes its hue from the food's BoilColor but keeps the water's base
	/// alpha.
	/// </summary>
	static Color Tint(string food, BoilWater water)
	{
		Color c = Foods.Get(food).BoilColor;
		c.a = water.BaseColor.a;
		return c;
	}

	[Fact]
	public void WarmUpDrivesBoilingWavesParticlesLoopAndHeat()
	{
		BoilerController pot = Pot();
		Transform heat = Commands.Find("Heat").transform;
		// After 89 frames boiling is half way: bottom particles at 10, top particles still off,
		// heat scale 3 and loop volume 0.25; the next 100 frames reach full boil with top
		// particles at 10, heat 6 and volume 0.5.
		Play.Input("frames 89");
		Assert.Equal(0.5f, pot.BoillingPercentage, 2);
		Assert.Equal(10f, pot.BoilParticles[0].emissionRate, 0);
		Assert.Equal(0f, pot.TopBoilParticles[0].emissionRate, 2);
		Assert.Equal(3f, heat.localScale.x, 0);
		Assert.Equal(0.25f, Play.Source("BoilingWaterLoop").volume, 1);
		// The largest vertical displacement of any water vertex stands for the wave height, which
		// must be visible but small at half boil.
		float wave = 0;
		foreach (Vector3 v in pot.Water.GetComponent<MeshFilter>().mesh.vertices)
			wave = Mathf.Max(wave, Mathf.Abs(v.y));
		Assert.InRange(wave, 0.01f, 0.1f);
		Play.Input("frames 100");
		Assert.Equal(1f, pot.BoillingPercentage);
		Assert.Equal(10f, pot.TopBoilParticles[0].emissionRate, 2);
		Assert.Equal(6f, heat.localScale.x, 2);
		Assert.Equal(0.5f, Play.Source("BoilingWaterLoop").volume, 2);
	}

	[Fact]
	public void ColouredFoodTintsWaterAndWhenItLeavesTheNextColouredTakesOver()
	{
		BoilWater water = Pot().BoilWater;
		// An egg must leave the water at its base colour after 60 frames, so it is expected not to
		// tint.
		Play.Input("food Egg", "frames 60");
		Near(water.BaseColor, water.Color);
		// With carrot then tomato added, the later tomato's tint wins after 120 frames.
		Play.Input("food Carrot", "food Tomato", "frames 120");
		Near(Tint("Tomato", water), water.Color);
		// Destroying the tomato, third in activeFood, hands the tint back to the carrot that is
		// still in the pot.
		SingleBehaviour<FoodController>.Instance.DestroyFoodGameObject(SingleBehaviour<FoodController>.Instance.activeFood[2].Object);
		Play.Input("frames 120");
		Near(Tint("Carrot", water), water.Color);
	}

	[Fact]
	public void ColourSwitchBlendsFromTheCurrentColourAndOnlyTheTintingFoodsLeavingCounts()
	{
		BoilWater water = Pot().BoilWater;
		FoodController foods = SingleBehaviour<FoodController>.Instance;
		// At 59 frames the blend is expected half way, exactly midway between the base colour and
		// the tomato tint.
		Play.Input("food Tomato", "frames 59");
		Color half = Color.Lerp(water.BaseColor, Tint("Tomato", water), 0.5f);
		Near(half, water.Color);
		// Adding a new tinting food does not jump the colour; on that frame it still reads the
		// half value.
		Play.Input("food Carrot");
		Near(half, water.Color);
		// Sixty frames later the blend is again half way, but measured from the half colour, which
		// shows that a new blend starts from the current colour and not from the base.
		Play.Input("frames 60");
		Near(Color.Lerp(half, Tint("Carrot", water), 0.5f), water.Color);
		// The tomato at index 0 is no longer the tinting food, so destroying it must not disturb
		// the carrot blend, which simply finishes.
		Play.Input("food Egg");
		foods.DestroyFoodGameObject(foods.activeFood[0].Object);
		Play.Input("frames 120");
		Near(Tint("Carrot", water), water.Color);
	}

	[Fact]
	public void FingerSplashesRipplesInWaterColourPushesTheFieldAndDriftPlaysTheMovementLoop()
	{
		BoilerController pot = Pot();
		// The stir must log the splash sound, start a ripple clone in the water's base colour, and
		// push the force field at the finger's last point.
		Stir();
		Assert.True(Play.Printed("audio play: WaterSplash on Effect"));
		ParticleSystem ripple = Commands.Find("BoilingRipple(Clone)").particleSystem;
		Assert.True(ripple.isPlaying);
		Near(pot.BoilWater.BaseColor, ripple.startColor);
		// The finger's last stir point in pot units: radius 2.5 at 6.3 radians.
		Vector2 finger = new Vector2(2.5f * Mathf.Cos(6.3f), 2.5f * Mathf.Sin(6.3f));
		float pushed = pot.GetForce(finger).magnitude;
		Assert.InRange(pushed, 0.3f, 2f);
		// Clearing the log lets the next Printed check see only lines from the release onward.
		Play.Lines.Clear();
		// Twenty frames after release the movement loop must be playing and the force at the
		// finger point must have decayed below its earlier value.
		Play.Input("mouse 500 300 up", "frames 20");
		Assert.True(Play.Printed("audio play: MovementInWater on Loop"));
		Assert.True(pot.GetForce(finger).magnitude < pushed);
	}

	[Fact]
	public void BubbleGroupSwirlsAroundTheCentreAndTakesTheWaterColour()
	{
		BoilerController pot = Pot();
		Transform bubbles = Commands.Find("BubbleGroup").transform;
		Stir();
		Play.Input("mouse 500 300 up", "frames 30");
		// Thirty frames after the stir the bubble group must sit above y = 1 on a circle of radius
		// 2.2 about the origin.
		Assert.True(bubbles.position.y > 1f);
		Assert.Equal(2.2f, bubbles.position.magnitude, 2);
		// The bubble colour is expected to be the current water colour halfway to white with full
		// alpha, on both the group and its first child.
		Color mixed = Color.Lerp(pot.BoilWater.Color, Color.white, 0.5f);
		mixed.a = 1;
		Near(mixed, bubbles.particleSystem.startColor);
		Near(mixed, bubbles.GetChild(0).particleSystem.startColor);
	}

	[Fact]
	public void FoodHittingTheWallHeadOnSoundsAndSplashesAtTheWallInWaterColour()
	{
		BoilerController pot = Pot();
		// The egg is thrown from the centre straight down at speed 20 so that it meets the wall
		// head on.
		Play.Throw(Commands.Food("Egg"), Vector3.zero, new Vector2(0, -20), 50);
		Assert.True(Play.Printed("audio play: FoodHitsPot on Effect"));
		ParticleSystem splash = Commands.Find("BoilingOverfillSplash(Clone)").particleSystem;
		Assert.True(splash.particleCount > 0);
		// The splash is placed at the wall point below the centre, y = -3, at depth -4.7.
		Assert.Equal(new Vector3(0, -3, -4.7f), splash.transform.position);
		Near(pot.BoilWater.BaseColor, splash.startColor);
		// Level limits for index 2 are expected to be (0.9, 1.05), and a point at (1, 1) carries
		// no force because nothing has stirred.
		Assert.Equal(new Vector2(0.9f, 1.05f), pot.GetWaterLevelLimits(2));
		Assert.Equal(Vector2.zero, pot.GetForce(new Vector2(1, 1)));
	}

	[Fact]
	public void LeavingTheToolRestoresHubVolumesAndStopsTheOverfillSplash()
	{
		Pot();
		GameAudioHub hub = SingleBehaviour<GameAudioHub>.Instance;
		// Base volumes changed on the hub must read 1 again once the tool switches, and the
		// overfill splash must be emptied.
		hub.BoilingWaterLoop.BaseVolume = 0.3f;
		hub.WaterSplash.BaseVolume = 0.4f;
		Play.Throw(Commands.Food("Egg"), Vector3.zero, new Vector2(0, -20), 90);
		ParticleSystem splash = Commands.Find("BoilingOverfillSplash(Clone)").particleSystem;
		Assert.True(splash.particleCount > 0);
		Play.Input("tool FryingPan", "frames 3");
		Assert.Equal(1f, hub.BoilingWaterLoop.BaseVolume);
		Assert.Equal(1f, hub.WaterSplash.BaseVolume);
		Assert.Equal(0, splash.particleCount);
		Assert.True(Play.Printed("audio stop: BoilingWaterLoop on Loop"));
	}

	[Fact]
	public void ForceCellsAreSectorsFromAngleZeroAnticlockwiseByRingsClampedAtTheRim()
	{
		BoilerController pot = Pot();
		// A rightward push at (10, 0.1) is clamped into the rim ring of the sector just after
		// angle zero: (2.5, 0.5) shares that cell, (2.5, -0.5) is in the last sector and (0.5,
		// 0.1) is in an inner ring.
		pot.ApplyForceAt(null, Vector2.right, new Vector2(10, 0.1f));
		Assert.NotEqual(Vector2.zero, pot.GetForce(new Vector2(2.5f, 0.5f)));
		Assert.Equal(Vector2.zero, pot.GetForce(new Vector2(2.5f, -0.5f)));
		Assert.Equal(Vector2.zero, pot.GetForce(new Vector2(0.5f, 0.1f)));
	}

	[Fact]
	public void PushIsCappedPerFrameCellIsCappedAtTwoAndDecaysByDeltaTimeAFrame()
	{
		BoilerController pot = Pot();
		Vector2 cell = new Vector2(0, 1.5f);
		// One push of 10 adds only deltaTime × 15, the per-frame cap.
		pot.ApplyForceAt(null, new Vector2(0, 10), cell);
		Assert.Equal(Time.deltaTime * 15f, pot.GetForce(cell).magnitude, 4);
		// Twenty-one pushes in all saturate the cell at magnitude 2, still pointing up, while the
		// inner cell at radius 0.5 stays untouched.
		for (int i = 0; i < 20; i++)
			pot.ApplyForceAt(null, new Vector2(0, 10), cell);
		Assert.Equal(new Vector2(0, 2), pot.GetForce(cell));
		Assert.Equal(Vector2.zero, pot.GetForce(new Vector2(0, 0.5f)));
		// Each frame scales the force by (1 - deltaTime); with deltaTime 1/60, sixty frames leave
		// 2 × (59/60)^60 ≈ 0.73.
		Play.Input("frames 60");
		Assert.Equal(2f * Mathf.Pow(1 - 1 / 60f, 60), pot.GetForce(cell).magnitude, 2);
	}
}

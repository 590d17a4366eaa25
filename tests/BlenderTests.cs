/*
 * Drives the kitchen scene through text commands to Play.Input after picking the blender tool,
 * then checks the juicer, scanner, glass, lemon and hose by finding their objects, reading the
 * audio printout and sources, and comparing positions against the screen-to-world mapping in the
 * summary below. Each test rebuilds the scene through Blender first, so no state carries from one
 * test to the next through these helpers.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The blender tool: juicer button, scanner, stream and glass, and the water hose, through the kitchen's builder.
/// Screen points: world (x, y, 0) is at (512 + 66.5 x, 384 + 66.5 y); the hose rests at (-4, 2.5).
/// </summary>
public class BlenderTests
{
	/// <summary>
	/// Every test calls this first; the five frames on each side of the tool switch let the scene
	/// and then the blender's objects exist before any Find.
	/// </summary>
	static void Blender()
	{
		Play.Start(Scenes.Kitchen);
		Play.Input("frames 5", "tool Blender", "frames 5");
	}

	static Liquid Glass()
	{
		return Commands.Find("Glass").GetComponent<Liquid>();
	}

	static Vector3 HosePosition()
	{
		return Commands.Find("Hose").transform.position;
	}

	/// <summary>
	/// Juicing removes the tomato's object within 30 frames, records its instance in liquidFood,
	/// and fills the glass to 5% of that food's hull area, checked to four decimals.
	/// </summary>
	[Fact]
	public void TappedJuicerTurnsFoodInItsSweepIntoJuicePouredIntoTheGlass()
	{
		Blender();
		Play.Input("click JuicerButton");
		Assert.True(Play.Printed("audio play: JuicerButton on Effect"));
		FoodGameObject tomato = Commands.Food("Tomato");
		FoodInstance food = tomato.Instance;
		Play.Input("frames 30");
		Assert.True(tomato == null);
		Assert.Contains(food, SingleBehaviour<FoodController>.Instance.liquidFood);
		Assert.True(Play.Printed("audio play: JuicerPourLoop on Loop"));
		Assert.Equal(food.HullArea * 0.05f, Glass().Level, 4);
		Assert.Equal(Foods.Get("Tomato").LiquidColor.ToString(), Glass().LiquidColor.ToString());
		// By frame 30 the pour is over, so the stream's renderer is off again.
		Assert.False(Commands.Find("LiquidStream").renderer.enabled);
	}

	[Fact]
	public void DraggedHoseSpraysWaterIntoTheGlassAndSpringsBackWhenReleased()
	{
		Blender();
		GameObject spray = Commands.Find("Hose").GetComponent<Hose>().SprayParticlesTransform.gameObject;
		// By the summary's mapping, (246, 550) is world (-4.0, 2.496), the hose's rest point, so
		// this press grabs the hose once the 60 frames have let it settle.
		Play.Input("frames 60", "mouse 246 550 down");
		Assert.True(spray.activeSelf);
		// The drag loop's volume is read while the finger moves, then compared after ten still
		// frames: it must drop without the loop being stopped.
		Play.Input("mouse 246 500 move", "mouse 246 450 move");
		float fingerMoving = Play.Source("WaterTapDragLoop").volume;
		Play.Input("mouse 246 400 move", "frames 10");
		Assert.True(Play.Source("WaterTapDragLoop").volume < fingerMoving);
		Assert.False(Play.Printed("audio stop: WaterTapDragLoop on Loop"));
		// Mouse y 400 is (400 - 384) / 66.5, about 0.24 world units, so the hose follows the
		// finger exactly while held, with no Rigidbody on it.
		Assert.Equal(16 / 66.51f, HosePosition().y, 2);
		Assert.Null(Commands.Find("Hose").GetComponent<Rigidbody>());
		Assert.True(Glass().Level > 0);
		Assert.Equal(Glass().WaterColor.ToString(), Glass().LiquidColor.ToString());

		// The expected release pitch is taken before release because the hose moves afterwards;
		// with the hose at about (-4, 0.24) the distance to rest is 2.26, and 2.26 / 6 = 0.376
		// gives a pitch near 0.975.
		float pitch = Mathf.Lerp(0.9f, 1.1f, Vector3.Distance(HosePosition(), new Vector3(-4, 2.5f, 0)) / 6f);
		Play.Input("mouse 246 400 up");
		Assert.Equal(pitch, Play.Source("WaterTapRelease").pitch, 3);
		Assert.False(spray.activeSelf);
		Assert.False(Play.Source("WaterTapDragLoop").isPlaying);
		// After release a SpringJoint pulls the hose more than a unit up in 15 frames, and
		// HoseJoint sits 1.8 above it, compared to whole units only.
		float released = HosePosition().y;
		Transform joint = Commands.Find("HoseJoint").transform;
		Play.Input("frames 15");
		Assert.NotNull(Commands.Find("Hose").GetComponent<SpringJoint>());
		Assert.True(HosePosition().y > released + 1);
		Assert.Equal(HosePosition().y + 1.8f, joint.position.y, 0);
	}

	[Fact]
	public void LemonShakenOverTheGlassColoursTheDrinkAndAddsItsTaste()
	{
		Blender();
		// The tray brings the lemon in; pressing its screen point and holding 15 frames picks it
		// up, and one move alone adds no taste.
		Play.Input("click TrayButton", "frames 40");
		Vector3 lemon = Camera.main.WorldToScreenPoint(Commands.Find("Lemon").transform.position);
		Play.Input(string.Format("mouse {0} {1} down", (int)lemon.x, (int)lemon.y), "frames 15", "mouse 246 384 move", "frames 10");
		Assert.Empty(Glass().SpiceTastes);
		// Only the up-and-back move counts as a shake: it adds 50 to the lemon taste and pulls the
		// drink's blue below 0.2.
		Play.Input("mouse 246 350 move", "mouse 246 384 move", "frames 5");
		Assert.Equal(50f, Glass().SpiceTastes[SpiceTaste.LEMON]);
		Assert.True(Glass().LiquidColor.b < 0.2f);
	}

	[Fact]
	public void ScannerPoursTheAverageColourAndTotalAreaOfAllFoodSweptInOneFrame()
	{
		Blender();
		FoodInstance tomato = Commands.Food("Tomato").Instance;
		FoodInstance carrot = Commands.Food("Carrot").Instance;
		Play.Input("click JuicerButton", "frames 60");
		// Tomato and carrot swept in the same frame give one pour: the level is 5% of their summed
		// hull areas and the colour is a single averaged value.
		Assert.Equal((tomato.HullArea + carrot.HullArea) * 0.05f, Glass().Level, 4);
		Assert.Equal("RGBA(0.950, 0.300, 0.050, 1.000)", Glass().LiquidColor.ToString());
	}

	[Fact]
	public void IdleJuicerScansNothingBeforeTheTapNorOnceMixingTimeIsOver()
	{
		// Twenty frames with no tap leave the tomato in place.
		Blender();
		FoodGameObject before = Commands.Food("Tomato");
		Play.Input("frames 20");
		Assert.True(before != null);
		// After 190 frames the mixing window is closed, so a tomato found then survives five more
		// frames and liquidFood holds exactly one entry.
		Play.Input("click JuicerButton", "frames 190");
		FoodGameObject after = Commands.Food("Tomato");
		Play.Input("frames 5");
		Assert.True(after != null);
		Assert.Single(SingleBehaviour<FoodController>.Instance.liquidFood);
	}

	[Fact]
	public void HoseStaysWithinItsHeightBoundsAndACone()
	{
		// Dragging to the screen's left edge stops the hose at x = -6.5, that is 1 + 1.5 left of
		// its rest x of -4.
		Blender();
		Play.Input("frames 60", "mouse 246 550 down", "mouse 0 550 move", "frames 20");
		Assert.Equal(-4 - 1 - 1.5f, HosePosition().x, 2);
		Play.Input("mouse 1024 550 move", "frames 20");
		// The right limit is -4 + 1 + 1.2 = -1.8: the extra reach on this side is 0.8 of the left
		// side's 1.5.
		Assert.Equal(-4 + 1 + 1.5f * 0.8f, HosePosition().x, 2);
		Play.Input("mouse 1024 768 move", "frames 20");
		// The top of the screen clamps the hose half a unit above its rest height of 2.5.
		Assert.Equal(2.5f + 0.5f, HosePosition().y, 2);
		Play.Input("mouse 0 0 move", "frames 20");
		// Screen (0, 0) maps to about world (-7.7, -5.8), yet the hose stops at (-5, 0, 0): a
		// floor at y 0, and a narrower x limit there than the -6.5 seen at rest height.
		Assert.Equal("(-5.0, 0.0, 0.0)", HosePosition().ToString());
	}
}

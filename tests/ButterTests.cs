/*
 * Opens the frying pan in the kitchen and checks the butter's drag, its sizzle audio, its melt and
 * burn, and its removal on a limited device. Mouse turns world points into screen presses through
 * the main camera, each one running a frame, so a loop of Mouse calls is also a count of frames.
 * The sizzle is read from Butter's private field by reflection, and the burn test reads the
 * colour, smoke and heat components found in the scene.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The butter in the frying pan, through the kitchen and frying-pan scenes' builders.</summary>
public class ButterTests
{
	/// <summary>
	/// Every test starts here; two frames after picking the tool the butter can be found.
	/// </summary>
	static Butter Pan()
	{
		Play.Start(Scenes.Kitchen);
		Play.Input("frames 5", "tool FryingPan", "frames 2");
		return Object.FindObjectOfType<Butter>();
	}

	/// <summary>The mouse on the screen point of a world point; runs one frame.</summary>
	static void Mouse(Vector3 world, string what)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		Commands.Mouse(screen.x, screen.y, what);
	}

	static AudioSource Sizzle(Butter butter)
	{
		// Reads Butter's private fryingFoodLoopSource by name; if that field is renamed GetField
		// gives null and this throws NullReferenceException.
		return ((SASource)typeof(Butter).GetField("fryingFoodLoopSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(butter)).Audio;
	}

	/// <summary>
	/// Positions count as equal within 0.05 units; the message shows both vectors when they are
	/// not.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected + " vs " + actual);
	}

	[Fact]
	public void PressNearTheButterDragsItWhileThePanBubblesHold()
	{
		Butter butter = Pan();
		PanBubbles bubbles = Object.FindObjectOfType<PanBubbles>();
		Vector3 target = butter.transform.position + new Vector3(-2, 0.5f, 0);
		// Pressing one unit right of the butter is inside the 1.5-unit grab radius tested below,
		// so the butter follows to the target and the bubbles are off while it is held.
		Mouse(butter.transform.position + Vector3.right, "down");
		Mouse(target, "move");
		Play.Input("frames 60");
		Near(target, butter.transform.position);
		Assert.False(bubbles.enabled);
		Play.Input("frames 60");
		Near(target, butter.transform.position);

		// Releasing turns the bubbles back on; a press two units above the target is outside the
		// radius, so the following move leaves the butter where it is.
		Mouse(target, "up");
		Assert.True(bubbles.enabled);
		Mouse(target + new Vector3(0, 2, 0), "down");
		Mouse(target + new Vector3(0, 3, 0), "move");
		Play.Input("frames 30");
		Near(target, butter.transform.position);
	}

	[Fact]
	public void SizzleFollowsTheDragAndFallsSilentWhenTheFingerStops()
	{
		Butter butter = Pan();
		Vector3 p = butter.transform.position;
		Mouse(p, "down");
		// Ten moves of 0.3 units, one per frame, make a fast drag: the sizzle plays louder than
		// 0.3 and above normal pitch.
		for (int i = 1; i <= 10; i++)
			Mouse(p + new Vector3(0.3f * i, 0, 0), "move");
		AudioSource sizzle = Sizzle(butter);
		Assert.True(sizzle.isPlaying);
		Assert.True(sizzle.volume > 0.3f && sizzle.pitch > 1f, sizzle.volume + " " + sizzle.pitch);
		// Ten still frames silence the sizzle without stopping it; only the release stops it, one
		// frame later.
		Play.Input("frames 10");
		Assert.Equal(0f, sizzle.volume);
		Assert.True(sizzle.isPlaying);
		Mouse(p + new Vector3(3, 0, 0), "up");
		Play.Input("frames 1");
		Assert.False(sizzle.isPlaying);
	}

	[Fact]
	public void ButterMeltsShrinkingThinningTheTrailAndThinningTheBubbles()
	{
		Butter butter = Pan();
		TimeTrailRenderer trail = butter.trailObject.GetComponent<TimeTrailRenderer>();
		float width = trail.widths[0], alpha = trail.colors[0].a;
		// ButterMeltDuration * 30 frames is half the ButterMeltDuration * 60 + 5 after which the
		// last test finds the butter gone, so scale, trail width and alpha are expected near half
		// their start values, with bubble emission near 15.
		Play.Input("frames " + (int)(butter.ButterMeltDuration * 30));
		float shrink = butter.butterObject.transform.localScale.x;
		Assert.InRange(shrink, 0.3f, 0.7f);
		Assert.InRange(trail.widths[0], width * 0.4f, width * 0.6f);
		Assert.InRange(trail.colors[0].a, alpha * 0.4f, alpha * 0.6f);
		Assert.InRange(butter.bubblesParticleSystem.emissionRate, 13f, 17f);
		Play.Input("frames 60");
		// Sixty more frames shrink the butter further, so the melt keeps going.
		Assert.True(butter.butterObject.transform.localScale.x < shrink);
	}

	[Fact]
	public void ButterBurnsFromStartToEndColourWithTheSmokeFollowingTheFirstHalfAndTheHeatScalingIn()
	{
		Pan();
		ButterColor color = Object.FindObjectOfType<ButterColor>();
		ParticleSystem smoke = Object.FindObjectOfType<AnimateButterColor>().ParticleSystem;
		Transform heat = Object.FindObjectOfType<AnimateHeat>().transform;
		Vector3 full = new Vector3(4, 4, 1);
		// A sixteenth of TimeToBurn * 60 frames leaves the heat partway up and the butter's colour
		// strictly between start and end, with the smoke's start colour still matching it.
		Play.Input("frames " + (int)(color.TimeToBurn * 60 / 16));
		Assert.InRange(heat.localScale.x, 0.5f, 3.5f);
		Assert.Equal(color.Color, smoke.startColor);
		Assert.InRange(color.Color.b, color.ButterEndColor.b, color.ButterStartColor.b - 0.01f);
		Play.Input("frames " + (int)(color.TimeToBurn * 60 / 16 + 2));
		// Assert.Equal on a Vector3 uses its exact Equals, not the approximate ==, so the heat
		// scale must be exactly (4, 4, 1).
		Assert.Equal(full, heat.localScale);

		// Half the burn later the smoke no longer matches the butter, and another half leaves the
		// smoke unchanged, so it stopped following around the midpoint; by then the butter is at
		// its end colour, compared as text to three decimals.
		Play.Input("frames " + (int)(color.TimeToBurn * 60 / 2));
		Color half = smoke.startColor;
		Assert.NotEqual(color.Color, half);
		Play.Input("frames " + (int)(color.TimeToBurn * 60 / 2));
		Assert.Equal(half, smoke.startColor);
		Assert.Equal(color.ButterEndColor.ToString(), color.Color.ToString());
		Assert.Equal(full, heat.localScale);
	}

	[Fact]
	public void OnlyAPressWithinOneAndAHalfUnitsTakesTheButter()
	{
		Butter butter = Pan();
		PanBubbles bubbles = Object.FindObjectOfType<PanBubbles>();
		// 1.6 units from the butter is outside the grab radius, so the bubbles stay on; 1.4 units
		// is inside, and the press takes the butter.
		Mouse(butter.transform.position + new Vector3(1.6f, 0, 0), "down");
		Assert.True(bubbles.enabled);
		Mouse(butter.transform.position + new Vector3(1.6f, 0, 0), "up");
		Mouse(butter.transform.position + new Vector3(1.4f, 0, 0), "down");
		Assert.False(bubbles.enabled);
	}

	[Fact]
	public void SizzleVolumeIsTwiceTheNormalisedSpeedAndZeroUnderAHundredthOfAUnitAFrame()
	{
		Butter butter = Pan();
		Vector3 p = butter.transform.position;
		Mouse(p, "down");
		Play.Input("frames 10");
		// Moves of 0.008 units a frame are under the hundredth-of-a-unit threshold and leave the
		// sizzle at zero; p then steps on by those ten moves so the faster moves continue from the
		// finger's point.
		for (int i = 1; i <= 10; i++)
			Mouse(p + new Vector3(0.008f * i, 0, 0), "move");
		AudioSource sizzle = Sizzle(butter);
		Assert.Equal(0f, sizzle.volume);
		p += new Vector3(0.08f, 0, 0);
		for (int i = 1; i <= 10; i++)
			Mouse(p + new Vector3(0.03f * i, 0, 0), "move");
		// The volume is the per-frame distance turned into a speed, scaled to a 0.02 s step,
		// divided by 1.5 and doubled: were a frame 1/60 s, 0.03 × 60 × 0.02 = 0.036 and 2 × 0.036
		// / 1.5 = 0.048.
		Assert.Equal(2 * (0.03f / Time.deltaTime * 0.02f) / 1.5f, sizzle.volume, 3);
	}

	[Fact]
	public void MeltEndsInDestroyingTheButterAndItsObjectsAndALimitedDeviceRemovesItAtStart()
	{
		Butter butter = Pan();
		PanBubbles bubbles = Object.FindObjectOfType<PanBubbles>();
		GameObject look = butter.butterObject, trail = butter.trailObject;
		// Held down through the whole melt, the butter, its look and its trail are all destroyed,
		// and the bubbles come back on even though the finger never lifted.
		Mouse(butter.transform.position, "down");
		Play.Input("frames " + (int)(butter.ButterMeltDuration * 60 + 5));
		Assert.True(butter == null && look == null && trail == null);
		Assert.True(bubbles.enabled);

		// The device model of a filter that limits particles is set after the scene starts but
		// before the pan opens, and two frames later no butter or butter objects exist.
		Play.Start(Scenes.Kitchen);
		DeviceLockFilter limited = Array.Find(Object.FindObjectOfType<SimplyLimiter>().Filters, f => f.LimitParticles);
		EngineHost.SetDeviceModel(limited.DeviceModel);
		Play.Input("frames 5", "tool FryingPan", "frames 2");
		Assert.Null(Object.FindObjectOfType<Butter>());
		Assert.Null(Commands.Find("ButterObject"));
		Assert.Null(Commands.Find("ButterTrail"));
	}
}

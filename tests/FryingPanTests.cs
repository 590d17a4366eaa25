/*
 * Exercises the frying pan in the kitchen scene. It covers food entering and being flung to the
 * centre, frying progress, wall hits that wobble the pan, and the stuck rule that sends food held
 * in the wall to the tray. It also covers the three sound loops, the tray button and shelf, and
 * salt and lemon shaking. Pan starts the scene with the second Start argument set and waits five
 * frames either side of picking the tool. At turns a world point into one finger event lasting a
 * frame, and HoldInWall, ToTray, Out and Shake chain those events into gestures. Loop reads
 * private SASource fields of FryinPanSoundFX by reflection to reach their AudioSource.
 */
using System.Linq;
using System.Reflection;
using NativeBox2D;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The frying pan, its food and the tray, through the kitchen and frying-pan scenes' builders.</summary>
public class FryingPanTests
{
	/// <summary>
	/// This is the line a salt pour logs, which the shake tests count.
	/// </summary>
	const string Pour = "particles emit: 10 on SaltPour";

	static FryingPanController Pan()
	{
		Play.Start(Scenes.Kitchen, true);
		Play.Input("frames 5", "tool FryingPan", "frames 5");
		return SingleBehaviour<FryingPanController>.Instance;
	}

	static FoodController Food { get { return SingleBehaviour<FoodController>.Instance; } }
	static TrayController Tray { get { return SingleBehaviour<TrayController>.Instance; } }

	/// <summary>Finger id at the screen point of a world point; one frame.</summary>
	static void At(int id, Vector3 world, string phase)
	{
		// Finger events take screen coordinates, so world points go through the main camera first.
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		Commands.Finger(id, s.x, s.y, phase);
	}

	static bool Sound(string name)
	{
		return Play.Printed("audio play: " + name + " on Effect");
	}

	static TrayFood[] OnTray()
	{
		// Flattens every plate's foods into one array, plate by plate.
		return Tray.Plates.SelectMany(p => p.TrayFoods).ToArray();
	}

	/// <summary>
	/// Finger id takes the food, put first at (-1.2, y) away from the butter, and holds it in the wall on
	/// the pan's left (the food rides liftOffset above the finger).
	/// </summary>
	static void HoldInWall(int id, FoodGameObject food, float y)
	{
		food.trans.position = new Vector3(-1.2f, y, 0);
		At(id, food.trans.position, "began");
		At(id, new Vector3(-2.6f, y - 1, 0), "moved");
	}

	/// <summary>Each food held in the wall by a finger of its own until the stuck rule sends it to the tray.</summary>
	static void ToTray(params FoodGameObject[] foods)
	{
		// Each food gets finger id i + 1 and a height 1.1 above the last, starting at -2.1, so
		// three foods sit at -2.1, -1.0 and 0.1.
		for (int i = 0; i < foods.Length; i++)
			HoldInWall(i + 1, foods[i], -2.1f + 1.1f * i);
		// 660 frames is past the hold the stuck rule needs; the single-food test sees the food
		// leave between frames 560 and 660.
		Play.Input("frames 660");
		for (int i = 0; i < foods.Length; i++)
			At(i + 1, Vector3.zero, "ended");
	}

	static float Tilt(FryingPanController pan)
	{
		// Angle in degrees between the pivot's rotation and identity, which is zero when the pan
		// is level.
		return Quaternion.Angle(Quaternion.identity, pan.CollisionRotationPivot.rotation);
	}

	static AudioSource Loop(string field)
	{
		// Reads the named private instance field from the first FryinPanSoundFX found; if the name
		// does not match, GetField returns null and the chain throws.
		return ((SASource)typeof(FryinPanSoundFX).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<FryinPanSoundFX>())).Audio;
	}

	[Fact]
	public void FoodComesIntoThePanAttachedAndLaterFoodIsFlungToTheCentre()
	{
		FryingPanController pan = Pan();
		FoodGameObject first = Commands.Food("Tomato");
		// The first tomato lands within PanRadius less 0.5 of the centre and carries an
		// AttachableComponent.
		Assert.True(Vector2.Distance(first.trans.position, pan.PanTransform.position) <= pan.PanRadius - 0.5f);
		Assert.NotNull(first.GetComponent<AttachableComponent>());
		Play.Input("frames 30");
		// Food arriving 30 frames later is flung toward the centre at speed 10 to 30, aimed within
		// a dot of 0.999, while the first food has slowed below 5.
		FoodGameObject later = Commands.Food("Egg");
		Vector2 v;
		B2D.GetLinearVelocity(first.body.body, out v);
		Assert.True(v.magnitude < 5);
		B2D.GetLinearVelocity(later.body.body, out v);
		Assert.InRange(v.magnitude, 10f, 30f);
		Assert.True(Vector2.Dot(v.normalized, ((Vector2)(pan.PanTransform.position - later.trans.position)).normalized) > 0.999f);
	}

	[Fact]
	public void FoodFriesOverCookingDurationUpToOne()
	{
		Pan();
		FoodInstance food = Commands.Food("Tomato").Instance;
		float before = food.Cooked[ToolEffect.FRYING];
		Play.Input("frames 60");
		// Sixty frames add 1/5; the next 300 frames would add five times that, but the value stops
		// at 1.
		Assert.Equal(before + 1 / 5f, food.Cooked[ToolEffect.FRYING], 3);
		Play.Input("frames 300");
		Assert.Equal(1f, food.Cooked[ToolEffect.FRYING]);
	}

	[Fact]
	public void WallHitSoundsAndWobblesThePanWhichSpringsBackAndHoldsTheFoodIn()
	{
		FryingPanController pan = Pan();
		Play.Input("frames 30");
		FoodGameObject food = Commands.Food("Tomato");
		float most = 0;
		// Tilt is sampled every frame to catch its peak, because the wobble springs back.
		for (int i = 0; i < 30; i++)
		{
			Play.Input("frames 1");
			most = Mathf.Max(most, Tilt(pan));
		}
		Assert.True(Sound("FoodHitsPan"));
		Assert.True(most > 0.2f);
		Play.Input("frames 120");
		Assert.True(Tilt(pan) < 0.05f);
		Play.Input("frames 1080");
		// After 1080 more frames the food is still inside PanRadius and the tray is empty, so
		// bouncing off the wall does not count as stuck.
		Assert.True(Vector2.Distance(food.GetCenterInWorld(), pan.PanTransform.position) < pan.PanRadius);
		Assert.Empty(OnTray());
	}

	[Fact]
	public void AGlancingWallHitIsSilent()
	{
		Pan();
		FoodGameObject food = Commands.Food("Tomato");
		// Sliding along the wall at y = -2.7 sets lastCollisionSound, so a collision was handled,
		// yet no FoodHitsPan plays.
		Play.Throw(food, new Vector3(0, -2.7f, 0), new Vector2(25, 0), 15);
		Assert.NotEqual(0f, food.lastCollisionSound);
		Assert.False(Sound("FoodHitsPan"));
	}

	[Fact]
	public void FoodHeldInTheWallGoesToTheTrayAfterItsTime()
	{
		Pan();
		FoodGameObject food = Commands.Food("Tomato");
		HoldInWall(1, food, -1);
		// At 560 frames the food still exists; by 660 it has gone and exactly one food sits on the
		// tray.
		Play.Input("frames 560");
		Assert.False(food == null);
		Play.Input("frames 100");
		Assert.True(food == null);
		Assert.Single(OnTray());
	}

	[Fact]
	public void FoodCountedOnlyTwiceAgainstTheWallStaysInThePan()
	{
		FryingPanController pan = Pan();
		FoodGameObject food = Commands.Food("Tomato");
		HoldInWall(1, food, -1);
		Play.Input("frames 40");
		At(1, Vector3.zero, "ended");
		// Released after 40 frames, the food has been counted stuck twice; 660 frames at the
		// centre afterwards must not send it to the tray.
		Assert.Equal(2, food.stuckTimes);
		Play.Throw(food, pan.PanTransform.position, Vector2.zero, 660);
		Assert.False(food == null);
		Assert.Empty(OnTray());
	}

	[Fact]
	public void TouchNearThePanSoundsAndWobblesItAndTheBubbles()
	{
		FryingPanController pan = Pan();
		Transform bubbles = Object.FindObjectOfType<PanBubbles>().transform;
		// far is a touch well away from the pan and must stay silent; rim is near the pan's left
		// edge and must sound and wobble both the pan and its bubbles.
		Vector3 rest = bubbles.localPosition, far = new Vector3(-6.5f, 3, 0), rim = new Vector3(-2.3f, -1, 0);
		At(0, far, "began");
		At(0, far, "ended");
		Assert.False(Sound("FoodHitsPan"));
		At(0, rim, "began");
		Assert.True(Sound("FoodHitsPan"));
		Play.Input("frames 20");
		Assert.True(Tilt(pan) > 0.5f);
		Assert.True(bubbles.localPosition.x < rest.x - 0.1f);
		At(0, rim, "ended");
		Play.Input("frames 120");
		Assert.True(Tilt(pan) < 0.05f);
		Assert.True(Vector3.Distance(rest, bubbles.localPosition) < 0.01f);
	}

	[Fact]
	public void LoopsFollowCrescendoFoodCountAndFingerSpeed()
	{
		Pan();
		float early = Loop("fryingLoopSource").volume;
		Play.Input("frames 60");
		// The frying loop rises by 1/3 over 60 frames and later reaches 1; with one tomato in the
		// pan the food loop sits at 0.2.
		Assert.Equal(early + 1 / 3f, Loop("fryingLoopSource").volume, 2);
		Play.Input("frames 180", "food Tomato", "frames 5");
		Assert.Equal(1f, Loop("fryingLoopSource").volume);
		Assert.Equal(0.2f, Loop("fryingFoodLoopSource").volume);
		// A finger moving 0.5 in one frame starts the touch loop, and a frame without movement
		// stops it again.
		At(0, new Vector3(-2, 0, 0), "began");
		At(0, new Vector3(-1.5f, 0, 0), "moved");
		Assert.True(Loop("fryingTouchLoopSource").isPlaying && Loop("fryingTouchLoopSource").volume > 0);
		Play.Input("frames 1");
		Assert.False(Loop("fryingTouchLoopSource").isPlaying);
	}

	[Fact]
	public void FoodOnFoodIsPushedOffSnappedInAndKeepsItsOverlap()
	{
		Pan();
		FoodGameObject tomato = Commands.Food("Tomato");
		// The tomato is put just below the centre so that the next carrot overlaps it; the carrot
		// ends at (0, 0.5) and still lists the tomato among its initial overlaps.
		Play.Throw(tomato, new Vector3(0, -0.05f, 0), Vector2.zero, 2);
		FoodGameObject carrot = Commands.Food("Carrot");
		Assert.True(Play.Printed("food: Carrot at (0.0, 0.5, 0.0) scale 1"));
		Assert.Contains(tomato, carrot.GetComponent<AttachableComponent>().InitialOverlaps);
	}

	[Fact]
	public void TrayButtonOpensClosesAndHidesWhileTheShelfIsOpen()
	{
		Pan();
		Transform button = Commands.Find("TrayButton").transform, shelf = Tray.TrayShelf;
		Vector3 closed = shelf.position, rest = button.position;
		Play.Input("click TrayButton", "frames 40");
		Assert.True(Sound("TrayOpenButton") && Sound("TrayOpen"));
		// Opening raises the shelf by 3 and turns the button to about 180 degrees.
		Assert.Equal(closed.y + 3, shelf.position.y, 3);
		Assert.InRange(button.eulerAngles.y, 179, 181);
		Play.Input("click TrayButton", "frames 40");
		Assert.True(Sound("TrayCloseButton") && Sound("TrayClose"));
		// With the tool shelf open the button slides 2 to the right and tapping it opens nothing,
		// so TrayOpen appears only once in the log; closing the tool shelf brings the button back.
		Play.Input("click ToolShelf", "frames 40", "click TrayButton", "frames 5");
		Assert.Equal(rest.x + 2, button.position.x, 2);
		Assert.Single(Play.Lines, "audio play: TrayOpen on Effect");
		Play.Input("click ToolShelf", "frames 40");
		Assert.Equal(rest.x, button.position.x, 2);
	}

	[Fact]
	public void FoodLargerThanThePanIsScaledDownCentredAndArcsOntoAPlateWithItsShadow()
	{
		Pan();
		FoodGameObject melon = Commands.Food("Melon");
		// A melon bigger than the pan is scaled by 5/6, placed at (0, -1) and sent straight to the
		// tray, so its pan object already reads as null.
		Assert.True(Play.Printed("food: Melon at (0.0, -1.0, 0.0) scale " + 5 / 6f) && melon == null);
		Transform food = OnTray()[0].transform, shadow = Object.FindObjectOfType<TrayShadow>().transform;
		float top = 0, gap = 0;
		// The arc's peak height and the widest gap to the shadow are sampled over 40 frames; the
		// food must peak between 0.3 and 0.8, end at the plate origin and stay within 0.1 of its
		// shadow.
		for (int i = 0; i < 40; i++)
		{
			Play.Input("frames 1");
			top = Mathf.Max(top, food.localPosition.y);
			gap = Mathf.Max(gap, Vector2.Distance(food.position, shadow.position));
		}
		Assert.InRange(top, 0.3f, 0.8f);
		Assert.True(food.localPosition.magnitude < 0.01f && gap < 0.1f);
		Play.Input("food Melon", "frames 20");
		// A second melon sent through the same path must log no exception.
		Assert.DoesNotContain(Play.Lines, l => l.StartsWith("exception"));
	}

	[Fact]
	public void TrayFoodTapReturnsDragUpFollowsSidewaysScrolls()
	{
		Pan();
		ToTray(Commands.Food("Tomato"), Commands.Food("Tomato"), Commands.Food("Egg"));
		Play.Input("click TrayButton", "frames 40");
		TrayFood[] foods = OnTray();
		Vector3 p = foods[0].transform.position;
		At(1, p, "began");
		At(1, p, "ended");
		// A tap on the first tray food returns it to the pan, so one food becomes active.
		Assert.True(foods[0] == null);
		Assert.Single(Food.activeFood);
		p = foods[1].transform.position;
		At(2, p, "began");
		Play.Input("frames 15");
		// Holding 15 frames and then dragging 3 up makes the food follow; it ends about 4 above
		// its start, one more than the finger because the food rides above it.
		At(2, p + new Vector3(0, 3, 0), "moved");
		Play.Input("frames 120");
		Assert.True(foods[1] == null);
		Assert.True(Vector2.Distance(Food.activeFood[1].Object.GetCenterInWorld(), p + new Vector3(0, 4, 0)) < 0.1f);
		p = foods[2].transform.position;
		At(3, p, "began");
		// A quick sideways drag on the third food scrolls the shelf left past -0.5 instead of
		// taking the food, so two foods stay active.
		At(3, p - new Vector3(3, 0, 0), "moved");
		At(3, p - new Vector3(4, 0, 0), "moved");
		Assert.True(Tray.TrayShelf.position.x < -0.5f);
		Assert.Equal(2, Food.activeFood.Count);
	}

	static void Out(int id, string item, Vector3 over)
	{
		// Grabs the named item, waits 15 frames, moves it over the target and waits 15 more.
		At(id, Commands.Find(item).transform.position, "began");
		Play.Input("frames 15");
		At(id, over, "moved");
		Play.Input("frames 15");
	}

	/// <summary>Down and back up: the item turns from falling to rising.</summary>
	static void Shake(int id, Vector3 over)
	{
		At(id, over - Vector3.up, "moved");
		At(id, over, "moved");
		Play.Input("frames 7");
	}

	[Fact]
	public void ShakenSaltSeasonsFoodUnderItLemonDripsAndSqueezes()
	{
		Pan();
		ToTray(Commands.Food("Tomato"));
		Play.Input("click TrayButton", "frames 40");
		At(1, OnTray()[0].transform.position, "began");
		Play.Input("frames 15");
		At(1, new Vector3(0, -2, 0), "moved");
		Play.Input("frames 60");
		FoodInstance food = Food.activeFood[0];
		// The salt is held 0.85 above the food, offset -1 in z.
		Vector3 over = food.Object.trans.position + new Vector3(0, 0.85f, -1);
		Out(2, "Salt", over);
		Shake(2, over);
		// The first shake over the food bursts 30 particles and sets salt to 1.
		Assert.True(Play.Printed("particles emit: 30 on SaltBurst"));
		Assert.Equal(1f, food.SpiceTastes[SpiceTaste.SALT]);
		// From 0.73 higher the next shake pours 10 particles, and salt goes from 1 to 11.
		over += Vector3.up * 0.73f;
		At(2, over, "moved");
		Play.Input("frames 15");
		Shake(2, over);
		Assert.True(Play.Printed(Pour));
		Assert.Equal(11f, food.SpiceTastes[SpiceTaste.SALT]);
		// The lemon, held 2 to the right, drips one or two particles on the way and plays Squeeze
		// when shaken.
		Out(3, "Lemon", over + Vector3.right * 2);
		Assert.Contains(Play.Lines, l => l == "particles emit: 1 on LemonPour" || l == "particles emit: 2 on LemonPour");
		Shake(3, over + Vector3.right * 2);
		Assert.True(Commands.Find("Lemon").GetComponent<Animation>().IsPlaying("Squeeze"));
	}

	[Fact]
	public void AShakeIsATurnFromFallingToRisingOncePerInterval()
	{
		Pan();
		Play.Input("click TrayButton", "frames 40");
		Vector3 over = new Vector3(3, 3, -1);
		Out(1, "Salt", over);
		// Five downward steps of 0.3 only fall, so nothing pours.
		for (int i = 1; i <= 5; i++)
			At(1, over - Vector3.up * 0.3f * i, "moved");
		Assert.False(Play.Printed(Pour));
		At(1, over, "moved");
		Shake(1, over);
		// The turn on moving back up and the turn inside the following Shake fall in one interval
		// and pour once; after Shake's seven-frame wait the next turn pours again.
		Assert.Single(Play.Lines, Pour);
		Shake(1, over);
		Assert.Equal(2, Play.Lines.Count(l => l == Pour));
	}
}

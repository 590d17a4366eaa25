/*
 * Checks the deep fryer in the kitchen scene. It covers the basket tap with its sounds and air
 * friction, heat climbing and cooling along HeatCurve between MinimumHeat and full, and frying
 * that needs the basket down and heat above 0.8. It also covers the three fryer sounds and how new
 * food is launched and placed. Fryer starts a fresh scene, selects the DeepFrier tool, runs any
 * extra input lines and returns the controller, so frame counts start after that. Food reseeds
 * Random before spawning so start velocities repeat between runs; Cooked, Basket and Waves read
 * deep-frying progress, the basket singleton and the oil's peak height.
 */
using NativeBox2D;
using UnityEngine;
using Xunit;

/// <summary>The deep fryer, through the kitchen's and the deep-fryer scene's builders.</summary>
public class DeepFryerTests
{
	static DeepFryerController Fryer(params string[] lines)
	{
		Play.Start(Scenes.Kitchen);
		// The two frames after the tool line let the fryer set up before the caller's lines run.
		Play.Input("frames 5", "tool DeepFrier", "frames 2");
		Play.Input(lines);
		return SingleBehaviour<DeepFryerController>.Instance;
	}

	/// <summary>The food comes in with the same start velocity each run.</summary>
	static FoodGameObject Food(string name)
	{
		Random.seed = 1;
		return Commands.Food(name);
	}

	static DeepFryerBasket Basket
	{
		get { return SingleBehaviour<DeepFryerBasket>.Instance; }
	}

	static float Cooked(FoodGameObject food)
	{
		// TryGetValue leaves amount at 0 when there is no deep-frying entry, so a food that has
		// never fried reads 0.
		float amount;
		food.Instance.Cooked.TryGetValue(ToolEffect.DEEP_FRYING, out amount);
		return amount;
	}

	static float Waves()
	{
		float peak = 0;
		// The largest absolute vertex height on the oil mesh stands for the wave amplitude.
		foreach (Vector3 v in Commands.Find("Oil").GetComponent<MeshFilter>().mesh.vertices)
			peak = Mathf.Max(peak, Mathf.Abs(v.y));
		return peak;
	}

	[Fact]
	public void ATapLiftsOrLowersTheBasketWithItsSoundsAndSwitchesTheAirFriction()
	{
		Fryer();
		ToolRootController trc = SingleBehaviour<ToolRootController>.Instance;
		// With the basket down air friction is 4; lifting it sets 1 (rotation 2) and lowering it
		// restores 4.
		Assert.Equal(4f, trc.airFriction);
		Play.Input("click Basket", "frames 60");
		Assert.True(Play.Printed("audio play: TouchDeepFryerBasket on Effect"));
		Assert.True(Play.Printed("audio play: LiftDeepFryerBasket on Effect"));
		Assert.True(Basket.StateUp);
		Assert.Equal(1f, trc.airFriction);
		Assert.Equal(2f, trc.airRotationFriction);
		// Sixty frames after the tap the basket has nearly reached its lifted offset of -2.
		Assert.InRange(Basket.GroundOffset, -2f, -1.95f);
		Play.Input("click Basket", "frames 60");
		Assert.True(Play.Printed("audio play: LowerDeepFryerBasket on Effect"));
		Assert.False(Basket.StateUp);
		Assert.Equal(4f, trc.airFriction);
		Assert.InRange(Basket.GroundOffset, -0.05f, 0f);
	}

	[Fact]
	public void HeatClimbsWithTheBasketDownAndCoolsWithItUpTurningTheMeterShakingTheHeaterAndWavingTheOil()
	{
		// 130 frames let OnTimer reach HeatUpTime, so heat is full.
		DeepFryerController fryer = Fryer("frames 130");
		Transform meter = Commands.Find("Meter").transform, heater = Commands.Find("Heater").transform;
		Vector3 rest = new Vector3(0, -2.2f, 0.8f);
		Assert.Equal(fryer.HeatUpTime, fryer.OnTimer);
		Assert.Equal(1f, fryer.HeatPercent);
		// At full heat the meter turns to about 180 degrees; the 2.5-degree margin leaves room for
		// its shake.
		Assert.InRange(meter.localEulerAngles.y, 180f, 182.5f);
		Assert.NotEqual(rest, heater.localPosition);
		// At full heat the heater shakes off its rest position by at most 0.06.
		Assert.InRange((heater.localPosition - rest).magnitude, 0f, 0.06f);
		Assert.InRange(Waves(), 1f, 2f);
		Play.Input("click Basket", "frames 60");
		// With the basket up the timer runs down: after 60 frames it reads about 1.5, and the
		// heater is back at rest.
		Assert.Equal(1.5f, fryer.OnTimer, 1);
		float heat = fryer.HeatPercent;
		// The meter bound is heat × 180 plus a shake that grows with heat squared; at heat 0.5 the
		// range is 90 to 90.625.
		Assert.InRange(meter.localEulerAngles.y, heat * 180, heat * 180 + 2.5f * heat * heat);
		Assert.Equal(rest, heater.localPosition);
		Play.Input("frames 300");
		Assert.InRange(Waves(), 0.01f, 2 * fryer.MinimumHeat);
	}

	[Fact]
	public void FoodDeepFriesOnlyWithTheBasketDownInHighHeatAndSmokeFollowsTheHeat()
	{
		DeepFryerController fryer = Fryer();
		// At 20 frames heat has not passed 0.8, so there is no frying and no smoke; by 95 frames
		// smoke is on.
		FoodGameObject food = Food("Tomato");
		Play.Input("frames 20");
		Assert.Equal(0f, Cooked(food));
		Assert.False(fryer.Smoke.isPlaying);
		Play.Input("frames 75");
		Assert.True(fryer.Smoke.isPlaying);
		Play.Input("click Basket", "frames 1");
		// Lifting the basket stops frying, so the amount read one frame later is unchanged 20
		// frames on while heat is still above 0.8.
		float cooked = Cooked(food);
		Assert.InRange(cooked, 0.05f, 0.9f);
		Play.Input("frames 20");
		Assert.True(fryer.HeatPercent > 0.8f);
		Assert.Equal(cooked, Cooked(food));
		Play.Input("frames 300");
		Assert.False(fryer.Smoke.isPlaying);
	}

	[Fact]
	public void TheFryerLoopFollowsHeatTheHumAlwaysPlaysAndTheSizzleNeedsFoodTheBasketDownAndHeat()
	{
		DeepFryerController fryer = Fryer("frames 20");
		// The fryer loop's volume is heat less MinimumHeat.
		Assert.Equal(fryer.HeatPercent - fryer.MinimumHeat, Play.Source("DeepFryingLoop").volume, 5);
		FoodGameObject food = Food("Tomato");
		Assert.Null(Play.Source("DeepFryingFoodLoop"));
		Play.Input("frames 60");
		// Once food is in, the food loop's volume is heat less 0.4.
		Assert.Equal(fryer.HeatPercent - 0.4f, Play.Source("DeepFryingFoodLoop").volume, 5);
		// Lifting the basket stops the sizzle; after lowering it again, the sizzle is still off at
		// one frame and back on 15 frames later.
		Play.Input("click Basket", "frames 1");
		Assert.False(Play.Source("DeepFryingFoodLoop").isPlaying);
		Play.Input("frames 30", "click Basket", "frames 1");
		Assert.False(Play.Source("DeepFryingFoodLoop").isPlaying);
		Play.Input("frames 15");
		Assert.True(Play.Source("DeepFryingFoodLoop").isPlaying);
		// Removing the only food stops the sizzle on the next frame.
		SingleBehaviour<FoodController>.Instance.DestroyFoodGameObject(food);
		Play.Input("frames 1");
		Assert.False(Play.Source("DeepFryingFoodLoop").isPlaying);
		// After 400 frames with the basket up the fryer loop has stopped, but the electrical hum
		// keeps playing.
		Play.Input("click Basket", "frames 400");
		Assert.True(Play.Printed("audio stop: DeepFryingLoop on Loop"));
		Assert.True(Play.Source("ElectricalHuming").isPlaying);
	}

	[Fact]
	public void NewFoodGetsDeepFryingFoodAStartVelocityItsOverlapsAndHitsTheBasket()
	{
		Fryer();
		FoodController foods = SingleBehaviour<FoodController>.Instance;
		// The seed is set once before both spawns, so the second tomato's velocity repeats between
		// runs.
		Random.seed = 1;
		FoodGameObject first = foods.SpawnFood(new FoodInstance(Foods.Get("Tomato")));
		FoodGameObject second = foods.SpawnFood(new FoodInstance(Foods.Get("Tomato")));
		Vector2 velocity;
		B2D.GetLinearVelocity(second.body.body, out velocity);
		Assert.InRange(velocity.magnitude, 10f, 25f);
		Play.Input("frames 1");
		// The first tomato must be the only initial overlap recorded on the second.
		Assert.Same(first, Assert.Single(second.GetComponent<DeepFryingFood>().InitialOverlaps));
		Play.Input("frames 60");
		Assert.True(Play.Printed("audio play: FoodHitsBasket on Effect"));
	}

	[Fact]
	public void OnlyHeadOnWallHitsPlayTheBasketSound()
	{
		Fryer();
		FoodGameObject food = Food("Tomato");
		// Moving straight up from x = 1.4 must make no basket sound; moving right at 10 from x =
		// 0.5 hits head on and must make it.
		food.trans.position = new Vector3(1.4f, 0, 0);
		B2D.SetLinearVelocity(food.body.body, new Vector2(0, 10));
		Play.Input("frames 10");
		Assert.False(Play.Printed("audio play: FoodHitsBasket on Effect"));
		SingleBehaviour<FoodController>.Instance.DestroyFoodGameObject(food);
		food = Food("Tomato");
		food.trans.position = new Vector3(0.5f, 0, 0);
		B2D.SetLinearVelocity(food.body.body, new Vector2(10, 0));
		Play.Input("frames 20");
		Assert.True(Play.Printed("audio play: FoodHitsBasket on Effect"));
	}

	[Fact]
	public void HeatStaysBetweenTheMinimumAndFullAlongTheHeatCurve()
	{
		DeepFryerController fryer = Fryer();
		// With the curve topping at 0.5, full OnTimer gives heat 0.6; after 600 frames with the
		// basket up, OnTimer is 0 and heat rests at MinimumHeat.
		fryer.HeatCurve = AnimationCurve.Linear(0, 0, 1, 0.5f);
		Play.Input("frames 200");
		Assert.Equal(fryer.HeatUpTime, fryer.OnTimer);
		Assert.Equal(0.6f, fryer.HeatPercent, 5);
		Play.Input("click Basket", "frames 600");
		Assert.Equal(0f, fryer.OnTimer);
		Assert.Equal(fryer.MinimumHeat, fryer.HeatPercent);
	}

	[Fact]
	public void CookingNeedsHeatAboveEightTenths()
	{
		DeepFryerController fryer = Fryer("frames 130");
		// A flat curve at 0.75 yields heat of exactly 0.8, which must not cook; a flat 0.76
		// crosses the threshold.
		fryer.HeatCurve = AnimationCurve.Linear(0, 0.75f, 1, 0.75f);
		Play.Input("frames 2");
		FoodGameObject food = Food("Tomato");
		Play.Input("frames 30");
		Assert.Equal(0.8f, fryer.HeatPercent);
		Assert.Equal(0f, Cooked(food));
		fryer.HeatCurve = AnimationCurve.Linear(0, 0.76f, 1, 0.76f);
		Play.Input("frames 2");
		float cooked = Cooked(food);
		Play.Input("frames 15");
		// Above the threshold cooking grows by deltaTime / CookingDuration each frame, so 15
		// frames add 15 × deltaTime / CookingDuration.
		Assert.Equal(cooked + 15 * Time.deltaTime / fryer.CookingDuration, Cooked(food), 4);
	}

	[Fact]
	public void ANewFoodIsPushedOffTheFoodItOverlapsThenSnappedIntoThePan()
	{
		Fryer();
		Food("Tomato").trans.position = new Vector3(0.5f, 0, 0);
		Food("Carrot");
		// Pushed 2.25 away from the tomato, then pulled back to PanRadius less half the carrot's length.
		Assert.True(Play.Printed("food: Carrot at (-1.0, 0.0, 0.0) scale 1"));
	}
}

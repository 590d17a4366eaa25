using UnityEngine;

/// <summary>
/// The juice stream: food turned to liquid pours, in its colour, into the glass (Liquid), at
/// PourSpeed; the stream's renderer shows while it pours.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class LiquidStream : SingleBehaviour<LiquidStream> {
	public Liquid Liquid;
	// Glass level that a unit of food area makes.
	public float LevelPerArea = 0.05f;
	// Glass level poured per second.
	public float PourSpeed = 0.5f;

	private float toPour;
	private Color color;
	private SASource pourSource;

	public void StreamFood(Color color, float area) {
		this.color = color;
		toPour += area * LevelPerArea;
	}

	void Update() {
		float amount = Mathf.Min(toPour, PourSpeed * Time.deltaTime);
		toPour -= amount;
		if(amount > 0) {
			Liquid.Pour(color, amount);
			pourSource = SingleBehaviour<SimplyAudio>.Instance.PlayLoop(SingleBehaviour<GameAudioHub>.Instance.JuicerPourLoop, pourSource);
		}
		renderer.enabled = toPour > 0;
		renderer.material.color = color;
	}
}

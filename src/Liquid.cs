using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A glass of drink: Level (0 empty, 1 full) and LiquidColor show through the Body inside the glass
/// (its pivot at the bottom, full at its placed height) and its material colour.
/// </summary>
public class Liquid : MonoBehaviour {
	public Renderer Body;
	public float Level;
	public Color LiquidColor = Color.white;
	public Color WaterColor = new Color(0.8f, 0.9f, 1f, 0.6f);
	// Level per second while FillWater is called.
	public float FillSpeed = 0.3f;
	// Share of a splat's colour mixed in.
	public float SplatMix = 0.2f;

	public Dictionary<SpiceTaste, float> SpiceTastes = new Dictionary<SpiceTaste, float>();

	private float fullHeight;

	void Start() {
		fullHeight = Body.transform.localScale.y;
	}

	void Update() {
		Vector3 scale = Body.transform.localScale;
		scale.y = fullHeight * Level;
		Body.transform.localScale = scale;
		Body.material.color = LiquidColor;
	}

	public void FillWater() {
		Pour(WaterColor, FillSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Adds up to amount of level (a full glass takes no more), its colour mixed in by share.
	/// </summary>
	public void Pour(Color color, float amount) {
		amount = Mathf.Min(amount, 1 - Level);
		if(amount <= 0) return;
		LiquidColor = Color.Lerp(LiquidColor, color, amount / (Level + amount));
		Level += amount;
	}

	public void AddSplatColor(Color color) {
		LiquidColor = Color.Lerp(LiquidColor, color, SplatMix);
	}

	public void AddSpiceTaste(SpiceTaste taste, float amount) {
		float current;
		SpiceTastes.TryGetValue(taste, out current);
		SpiceTastes[taste] = current + amount;
	}
}

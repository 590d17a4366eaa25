using UnityEngine;

/// <summary>
/// Asset describing one kind of food: its outline, how it looks and what it gives to water and
/// juice. FoodInstance is made from it.
/// </summary>
public class FoodBlueprint : ScriptableObject {
	
	public HullData Hull;
	public Mesh DisplayMesh;
	public Material Material;
	public Color LiquidColor = Color.white;
	public bool BoilColorless;
	public Color BoilColor = Color.white;
}

/*
 * Builds the example's food blueprints lazily on the first Get and hands them out by name. Each
 * blueprint's outline serves both as its hull path and, through Mesh, as a flat fan-filled display
 * mesh.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The example's food blueprints, as the fridge (not in this code) would hand food to the tools: a
/// name, a HullData outline, a placeholder mesh made from it, and colours.
/// </summary>
public static class Foods
{
	static readonly Dictionary<string, FoodBlueprint> blueprints = new Dictionary<string, FoodBlueprint>();

	public static FoodBlueprint Get(string name)
	{
		// Filled once, on the first call; later calls only look up.
		if (blueprints.Count == 0)
		{
			Add("Tomato", Circle(0.5f, 10), new Color(0.9f, 0.1f, 0.1f), false);
			Add("Carrot", new Vector2[] { new Vector2(-1, -0.2f), new Vector2(1, -0.05f), new Vector2(1, 0.05f), new Vector2(-1, 0.2f) }, new Color(1f, 0.5f, 0f), false);
			Add("Egg", Circle(0.4f, 8), Color.white, true);
			Add("Melon", Circle(3f, 12), new Color(0.4f, 0.8f, 0.2f), false);
		}
		FoodBlueprint blueprint;
		// An unknown name leaves blueprint null, and null is returned.
		blueprints.TryGetValue(name, out blueprint);
		return blueprint;
	}

	static void Add(string name, Vector2[] outline, Color color, bool boilColorless)
	{
		FoodBlueprint blueprint = ScriptableObject.CreateInstance<FoodBlueprint>();
		blueprint.name = name;
		blueprint.Hull = ScriptableObject.CreateInstance<HullData>();
		blueprint.Hull.paths = new HullPath[] { new HullPath(outline) };
		blueprint.DisplayMesh = Mesh(outline);
		blueprint.Material = Art.Blank();
		blueprint.LiquidColor = color;
		// Liquid and boil colours are the same colour; a repeated name would replace the earlier
		// blueprint.
		blueprint.BoilColor = color;
		blueprint.BoilColorless = boilColorless;
		blueprints[name] = blueprint;
	}

	static Vector2[] Circle(float radius, int points)
	{
		Vector2[] outline = new Vector2[points];
		for (int i = 0; i < points; i++)
			outline[i] = new Vector2(Mathf.Cos(i * 2 * Mathf.PI / points), Mathf.Sin(i * 2 * Mathf.PI / points)) * radius;
		return outline;
	}

	/// <summary>A flat placeholder mesh filling the outline.</summary>
	static Mesh Mesh(Vector2[] outline)
	{
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[outline.Length];
		Vector3[] normals = new Vector3[outline.Length];
		// A fan from vertex 0: a 4-point outline gives 2 triangles, 6 indices.
		int[] triangles = new int[(outline.Length - 2) * 3];
		for (int i = 0; i < outline.Length; i++)
		{
			vertices[i] = outline[i];
			normals[i] = Vector3.back;
		}
		for (int i = 0; i < outline.Length - 2; i++)
		{
			triangles[i * 3] = 0;
			// Order reversed against the counter-clockwise outline so faces point toward −z,
			// matching the normals.
			triangles[i * 3 + 1] = i + 2;
			triangles[i * 3 + 2] = i + 1;
		}
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		return mesh;
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of food, made from a blueprint; it lives on while it moves between the tray and the
/// tools. "Root" means the food with its attached parts: nothing attaches here, so the food itself.
/// </summary>
public class FoodInstance {
	
	public FoodBlueprint OriginBlueprint;
	public FoodGameObject Object;              // null while not in a tool
	public Mesh DisplayMesh;
	public Vector3 rootAABBCenter;
	public Vector3 rootAABBSize;
	public float HullArea;
	
	public Dictionary<ToolEffect, float> Cooked = new Dictionary<ToolEffect, float>();
	public Dictionary<SpiceTaste, float> SpiceTastes = new Dictionary<SpiceTaste, float>();
	public List<Color> SplatColors = new List<Color>();
	public List<Vector3> SplatPositions = new List<Vector3>();
	
	Material material;
	
	public FoodInstance(FoodBlueprint blueprint) {
		OriginBlueprint = blueprint;
		DisplayMesh = blueprint.DisplayMesh;
		rootAABBCenter = DisplayMesh.bounds.center;
		rootAABBSize = DisplayMesh.bounds.size;
		// Its own material, so each food draws in its own render queue.
		material = new Material(blueprint.Material);
		
		// Shoelace area of each outline path.
		foreach(HullPath hullPath in blueprint.Hull.paths) {
			Vector2[] p = hullPath.path;
			float twiceArea = 0f;
			for(int i = 0; i < p.Length; i++) {
				Vector2 next = p[(i + 1) % p.Length];
				twiceArea += p[i].x * next.y - next.x * p[i].y;
			}
			HullArea += Mathf.Abs(twiceArea) * 0.5f;
		}
	}
	
	public IntPtr GetB2DBody() {
		return Object != null ? Object.body.body : IntPtr.Zero;
	}
	
	/// <summary>
	/// Adds to how cooked the food is by that effect, up to 1.
	/// </summary>
	public void RootApplyToolEffect(float amount, ToolEffect effect) {
		float cooked;
		Cooked.TryGetValue(effect, out cooked);
		Cooked[effect] = Mathf.Min(cooked + amount, 1f);
	}
	
	public Color RootGetLiquidColor() {
		return OriginBlueprint.LiquidColor;
	}
	
	public void RootRender(ref Matrix4x4 matrix, int layer, ref int renderQueue, bool castShadows) {
		material.renderQueue = renderQueue;
		Graphics.DrawMesh(DisplayMesh, matrix, material, layer);
	}
	
	public void RootAddSpiceTaste(SpiceTaste taste, float amount) {
		float current;
		SpiceTastes.TryGetValue(taste, out current);
		SpiceTastes[taste] = current + amount;
	}
	
	/// <summary>
	/// Records a splat of that colour; a projected one is moved onto the food's plane.
	/// </summary>
	public void RootAddSpiceSplat(Color color, Vector3 position, bool project) {
		if(project && Object != null) {
			position.z = Object.trans.position.z;
		}
		SplatColors.Add(color);
		SplatPositions.Add(position);
	}
}

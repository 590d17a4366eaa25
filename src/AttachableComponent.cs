using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Added by a tool to each food it takes in; keeps the food the new one overlapped when it was spawned.
/// </summary>
public class AttachableComponent : MonoBehaviour {
	
	[HideInInspector]
	public List<FoodGameObject> InitialOverlaps = new List<FoodGameObject>();
	
	public void SetInitialOverlaps(List<FoodGameObject> overlaps) {
		InitialOverlaps = overlaps;
	}
}

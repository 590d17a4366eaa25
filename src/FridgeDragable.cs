using UnityEngine;

/// <summary>
/// Marks food that can be dragged out of the fridge; TrayFood looks it up.
/// </summary>
public class FridgeDragable : MonoBehaviour {
}

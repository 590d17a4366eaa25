using UnityEngine;

/// <summary>
/// The parental lock; visible is true while it shows.
/// </summary>
public class ParentalLock : MonoBehaviour {
	public static bool visible;
}

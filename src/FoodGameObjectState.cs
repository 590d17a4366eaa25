/*
 * Enumerates the states a food object can be in, from NORMAL to EATING.
 */
using UnityEngine;

public enum FoodGameObjectState
{
	NORMAL,
	FLOATING,
	FALLING,
	EATING
}

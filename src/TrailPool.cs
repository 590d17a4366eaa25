/*
 * Declares a Pool subclass that adds no members of its own.
 */
using UnityEngine;

public class TrailPool : Pool  {
	
}

/*
 * Asset that holds an array of HullPath point paths.
 */
using UnityEngine;

public class HullData : ScriptableObject {

	public HullPath[] paths;
	
}

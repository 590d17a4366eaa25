using UnityEngine;

/// <summary>
/// Shows an int field as a choice of named values in the inspector.
/// </summary>
public class IntListAttribute : PropertyAttribute {
	public readonly string[] Names;
	public readonly int[] Values;

	public IntListAttribute(string[] names, int[] values) {
		Names = names;
		Values = values;
	}
}

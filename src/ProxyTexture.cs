using UnityEngine;

/// <summary>
/// Stands for a texture in Resources, loaded by name only when first needed.
/// </summary>
public class ProxyTexture : ScriptableObject {
	public string TextureName;

	[System.NonSerialized]
	private Texture texture;

	public void Load() {
		if(texture == null)
			texture = (Texture)Resources.Load(TextureName, typeof(Texture));
	}

	public Texture GetTexture() {
		Load();
		return texture;
	}
}

/*
 * Loads every ProxyTexture listed in Textures when Load runs.
 */
using UnityEngine;

public class TextureController : SingleBehaviour<TextureController> {

	public ProxyTexture[ ] Textures;

	public void Load() {
		foreach(ProxyTexture proxy in Textures)
			proxy.Load();
	}
}

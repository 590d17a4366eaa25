using UnityEngine;

/// <summary>
/// Texture is private and never assigned in the shown code, so Start depends on it being set some
/// other way before it runs.
/// </summary>
public class UseProxyTexture : MonoBehaviour {
	private ProxyTexture Texture;
	
	void Start () {
		renderer.material.mainTexture = this.Texture.GetTexture();
	}
}

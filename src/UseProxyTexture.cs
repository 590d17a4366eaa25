/*
 * At Start, gives this renderer's material the texture from the assigned ProxyTexture.
 */
using UnityEngine;

public class UseProxyTexture : MonoBehaviour {
	public ProxyTexture Texture;
	
	void Start () {
		renderer.material.mainTexture = this.Texture.GetTexture();
	}
}

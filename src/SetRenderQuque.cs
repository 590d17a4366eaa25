/*
 * Sets the renderer's material render queue at Start to a base queue plus Offset. With RenderQueue
 * left at 0, the base is the material's own queue rounded down to the nearest listed band, so a
 * material at 3100 with Offset 5 ends at 3005.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class SetRenderQuque : MonoBehaviour {
	
	[IntList(new string[] { "Default", "Background", "Geometry", "AlphaTest", "Transparent", "Overlay" }, new int[] { 0, 1000, 2000, 2450, 3000, 4000 })]
	public int RenderQueue = 0;
	public int Offset = 0;
	
	void Start() {
		Renderer renderer = this.renderer;
		
		int renderQueue = this.RenderQueue;
		
		if(renderQueue == 0) { // if zero get from material the current base renderqueue
			int materialQueue = renderer.material.renderQueue;
			
			// A material queue below 1000 leaves the base at 0, so only Offset is applied.
			if(materialQueue >= 4000)
				renderQueue = 4000;
			else if(materialQueue >= 3000)
				renderQueue = 3000;
			else if(materialQueue >= 2450)
				renderQueue = 2450;
			else if(materialQueue >= 2000)
				renderQueue = 2000;
			else if(materialQueue >= 1000)
				renderQueue = 1000;
		}
		
		// Accessing renderer.material gives this renderer its own material instance, so other
		// renderers sharing the asset keep their queue.
		renderer.material.renderQueue = renderQueue + this.Offset;
	}
}

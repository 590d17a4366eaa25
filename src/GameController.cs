/*
 * Singleton that keeps two hidden shared values for other code, FridgeHasAutoOpen and
 * StoredYOffset. Start caches the ToolLoader instance.
 */
using UnityEngine;

public class GameController : SingleBehaviour<GameController> {
	
	ToolLoader tl;
	[HideInInspector]
	public bool FridgeHasAutoOpen = false;
	
	[HideInInspector]
	public float StoredYOffset = -1f;
	
	#region MonoBehaviour's methods	
	private void Start(){
		tl = SingleBehaviour<ToolLoader>.Instance;		
	}
	
	// Update is called once per frame
	private void Update ()
	{
		
	}
	#endregion
}

/*
 * Swaps tool scenes one at a time. Load ignores a request while a load is pending or for the
 * current scene, tears down the previous tool root between the will-be-destroyed and destroyed
 * events while stopping all audio effects, then a coroutine loads the scene additively and polls
 * each end of frame until a ToolRootController instance appears, raising OnToolLoaded and clearing
 * the loading flag. Start loads DefaultScene.
 */
using UnityEngine;
using System.Collections;

public class ToolLoader : SingleBehaviour<ToolLoader> {

	public delegate void ToolLoaderDL();
	public event ToolLoaderDL OnToolWillBeDestroyed;
	public event ToolLoaderDL OnToolDestroyed;
	public event ToolLoaderDL OnToolLoaded;


	public string CharacterViewScene;
	//tools:
	public string FryingPanScene;
	public string DeepFrierScene;
	public string CookingPotScene;
	public string BlenderScene;
	public string OvenScene;
	public string BowlScene;
	public string CuttingBoardScene;
	public string MicrowaveScene;


	public string DefaultScene;

	private ToolRootController lastToolRoot;
	private string currentScene;

	private bool loadingScene;

    #region Messages

	void Start () {
		Load(DefaultScene);
	}

    #endregion

	//Loads the given scene, destroying a previously loaded one:
	public void Load(string sceneName) {
		if(loadingScene || sceneName == currentScene)
			return;
		
		// Setting currentScene before the load finishes also rejects a repeat request for the same
		// scene.
		currentScene = sceneName;
		loadingScene = true;


		//Destroy the last tool:
		if(lastToolRoot!=null) {
			if(OnToolWillBeDestroyed!=null)
				OnToolWillBeDestroyed();
			lastToolRoot.DestroyTool();
			lastToolRoot = null;
			
			SingleBehaviour<SimplyAudio>.Instance.StopAllEffects();
			
			if(OnToolDestroyed!=null)
				OnToolDestroyed();
		}
		
		StartCoroutine(LoadCO(sceneName));
	}

    #region Coroutines

	IEnumerator LoadCO(string sceneName) {
		Application.LoadLevelAdditive(sceneName);

		//Wait until it has been loaded:
		while(lastToolRoot==null) {
			yield return new WaitForEndOfFrame();
			lastToolRoot = SingleBehaviour<ToolRootController>.Instance;
		}
		
		if (OnToolLoaded != null) {
			OnToolLoaded();
		}
		 
		loadingScene = false;
	}

    #endregion
}

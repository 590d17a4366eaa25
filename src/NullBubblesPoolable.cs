using UnityEngine;

public class NullBubblesPoolable : Poolable
{
    #region MonoBehaviour's methods
    private void Start() {
		
	}
	
	// Update is called once per frame
	private void Update() {
		
	}
    #endregion
}

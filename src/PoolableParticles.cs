using UnityEngine;

/// <summary>
/// Pooled particle object with no extra behaviour.
/// </summary>
public class PoolableParticles : Poolable {

    #region MonoBehaviour's methods
    private void Start()
	{
		
	}
	
	// Update is called once per frame
	private void Update()
	{
		
	}
	
    #endregion
}

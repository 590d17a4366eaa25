/*
 * Holds background and character transforms; its Start and Update do nothing.
 */
using UnityEngine;

public class CharacterViewController : SingleBehaviour<CharacterViewController> {
	
	public Transform Background;
	public Transform Character;
	
    #region Messages
	
	void Start () {
		
	}
	void Update () {
		
	}

    #endregion
}

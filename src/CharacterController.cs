/*
 * Enumerations for the character kind, the character state and the gapeing sub-state.
 */
using UnityEngine;

public enum Character
{
	GIRL,
	BOY,
	MONSTER
}

public enum CharacterState
{
	IDLE,
	EATING,
	GAPEING,
	REACTING,
	BUSY
}

enum CharacterGapeingState { NORMAL, IGNORE, DRINK }

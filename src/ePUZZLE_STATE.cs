/*
 * Enumerates three puzzle states (game, edit, size), implicitly numbered 0, 1 and 2.
 */
using UnityEngine;

public enum ePUZZLE_STATE
{
	ePuzzleGame,
	ePuzzleEdit,
	ePuzzleSize
}

/*
 * Enumerates three popup kinds (hint, clear, fail), implicitly numbered 0, 1 and 2.
 */
using UnityEngine;

public enum ePopup
{
	eHint,
	eClear,
	eFail
}

/*
 * A Unity component that attaches a shop id string to a game object.
 */
using UnityEngine;

public class IAPInfo : MonoBehaviour
{
	public string shopId;
}

using UnityEngine;

/// <summary>
/// Only carries two tunable rates, both defaulting to 80; it has no behaviour of its own.
/// </summary>
public class GeneratorValue : MonoBehaviour
{
	public float	positionRate	= 80;
	public float	colorRate		= 80;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}

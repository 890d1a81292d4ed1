/*
 * Bundles a Point, an int value and a tk2dSprite, and exposes the sprite's GameObject.
 */
using UnityEngine;

public class PuzzleItem
{
	public Point point;

	public tk2dSprite sprite;

	public int value;

	public PuzzleItem()
	{
	}

	public GameObject gameObject
	{
		get
		{
			// Callers get null instead of an exception when no sprite is set.
			if (null == this.sprite)
			{
				return null;
			}

			return this.sprite.gameObject;
		}
	}
}

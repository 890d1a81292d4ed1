/*
 * Holds one board cell's sprite, value and grid point.
 */
using UnityEngine;


public class PuzzleCell {



    public tk2dSprite sprite;
    public int value;
    public Point point;

    /// <summary>
    /// Null when no sprite is assigned.
    /// </summary>
    public GameObject gameObject{
		get
		{
			if (null == sprite)
				return null;
			
			return sprite.gameObject;
		}
	}
}

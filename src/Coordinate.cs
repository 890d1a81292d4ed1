/*
 * Maps cells of a 7-by-8 board to flat row-major indices and to world positions spaced margin
 * apart, with a conversion back for each, plus a bounds check.
 */
using UnityEngine;



public class Coordinate {

	public static int  width = 7;
	public static int  height = 8;

	// WorldPosition
	public static float margin = 1.0f + 0.9f;

	public static bool Contains(Point point)
	{
		if (point.x < 0)
			return false;
		
		if (point.x >= width)
			return false;

		if (point.y < 0)
			return false;
		
		if (point.y >= height)
			return false;

		return true;
	}

	// 1D index to 2D point
	public static Point IndexToPuzzle(int index)
	{
		Point point;
		// Index 10 gives (3, 1), since 10 % 7 = 3 and 10 / 7 = 1.
		point.x = index % width;
		point.y = index / width;

		return point;
	}

	// 2D point to 1D index
	public static int PuzzleToIndex(int x, int y)
	{
		return x + y  * width;
	}

	public static int PuzzleToIndex(Point point)
	{
		return PuzzleToIndex(point.x, point.y);
	}

	// World position to 2d point return Point [0, 0, 7, 8] /
	public static Point WorldToPuzzle(Vector3 position)
	{

		Point point;
		// Inverts PuzzleToWorld by rounding, so x = -5.7 gives round(-3 + 3) = 0.
		point.x = (int)Mathf.Round(position.x / margin  + width / 2);
		point.y = (int)Mathf.Round(position.y / margin - 0.5f);

		return point;
	}

    public static Vector3 PuzzleToWorld(Point point)
    {
        Vector3 positionVec;

        // width / 2 is the integer 3, so cell (0, 0) lands at (-5.7, 0.95).
        positionVec.x = (point.x - width / 2) * margin;
        positionVec.y = (point.y + 0.5f) * margin;
        positionVec.z = 0.0f;

        return positionVec;
    }
}

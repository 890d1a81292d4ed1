/// <summary>
/// A cell on the puzzle board: x is the column, y the row.
/// </summary>
public struct Point
{
	public int x;
	public int y;
}

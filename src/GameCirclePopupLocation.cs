/// <summary>
/// Six popup anchor positions: three along the bottom, then three along the top.
/// </summary>
public enum GameCirclePopupLocation
{
	BOTTOM_LEFT,
	BOTTOM_CENTER,
	BOTTOM_RIGHT,
	TOP_LEFT,
	TOP_CENTER,
	TOP_RIGHT,
}

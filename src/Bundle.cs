using UnityEngine;

/// <summary>
/// Which build the player has: lite (with ads) until the remove-ads purchase. Kept in PlayerPrefs.
/// </summary>
public static class Bundle
{
	public static bool lite = true;

	public static void Load()
	{
		lite = PlayerPrefs.GetInt("lite", 1) == 1;
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("lite", lite ? 1 : 0);
		PlayerPrefs.Save();
	}
}

using UnityEngine;

/// <summary>
/// The start: builds the loading scene and steps frames until it loads "IntroScene"; the intro's
/// scripts are not in this code, so the main scene is built next and runs ten seconds of game time.
/// The log goes to the console.
/// </summary>
public static class Program
{
	public static void Main()
	{
		LoadingScene.Build();
		while (Application.loadedLevelName != "IntroScene")
			EngineHost.Step();
		MainScene.Build();
		EngineHost.Run(10f);
	}
}

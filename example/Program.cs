using UnityEngine;

/// <summary>
/// The start: builds the main scene and lets the engine stand-in run ten seconds of game time.
/// The log goes to the console.
/// </summary>
public static class Program
{
	public static void Main()
	{
		MainScene.Build();
		EngineHost.Run(10f);
	}
}

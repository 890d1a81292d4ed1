using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, fresh game singletons and its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		EngineHost.Reset();
		Application.persistentDataPath = saveFolder;
		ForgetSingletons();
		NotificationCenter.Clear();
		Bundle.lite = true;
	}

	public void Dispose()
	{
		if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
	}

	// As a new start of the program: the plain singletons are made again on first use.
	protected static void ForgetSingletons()
	{
		foreach (Type t in new[] { typeof(AppDocument), typeof(RecordContainer), typeof(StageContainer) })
			typeof(Singleton<>).MakeGenericType(t).GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>The main scene, started: Awake, Start and a first frame.</summary>
	protected static void StartMainScene()
	{
		MainScene.Build();
		EngineHost.Step();
	}

	protected static T Ui<T>(Func<UIController, T> pick) { return pick(SingletonMonoBehaviour<UIController>.Instance); }
	protected static AppDocument Doc { get { return Singleton<AppDocument>.Instance; } }

	protected static void Tap(Component button)
	{
		button.GetComponent<tk2dButton>().Tap();
		EngineHost.Step();
	}

	/// <summary>A tap on the screen where a world point shows.</summary>
	protected static void TapAt(Vector3 world)
	{
		EngineHost.Tap(EngineHost.ScreenPoint(world));
	}

	/// <summary>Whether a HUD control stands at its place, rather than moved out by its offset.</summary>
	protected static bool Shown(Component control)
	{
		object place = typeof(SimpleAnimation).GetField("_place", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(control.GetComponent<SimpleAnimation>());
		return control.transform.localPosition == (Vector3)place;
	}
}

// Stand-in for Unity's static services (Screen, Input, Time, Debug, Application, Social, PlayerPrefs,
// Resources) and the camera: Unity can't be had here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum KeyCode { None, Escape, Return, Space }

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool button, buttonDown, buttonUp;
		internal static KeyCode keyDown;

		/// <summary>
		/// Only the left button (index 0) is ever pressed here; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int index) { return index == 0 && button; }
		public static bool GetMouseButtonDown(int index) { return index == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int index) { return index == 0 && buttonUp; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }

		internal static void EndFrame() { buttonDown = buttonUp = false; keyDown = KeyCode.None; }
		internal static void Clear() { EndFrame(); button = false; mousePosition = Vector3.zero; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			EngineHost.errors.Add(message.ToString());
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>The last level LoadLevel loaded; scenes are not written, so only the name is kept.</summary>
		public static string loadedLevelName;
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PuzzleGame");

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.quitRequested = true;
		}

		// The objects not kept by DontDestroyOnLoad go.
		public static void LoadLevel(string name)
		{
			Debug.Log("Application.LoadLevel : " + name);
			// The level changes at once here; in Unity the load completes in the next frame.
			EngineHost.LoadLevel(name);
		}
	}

	public class LocalUser { public bool authenticated { get { return false; } } }

	public static class Social
	{
		static LocalUser user = new LocalUser();
		public static LocalUser localUser { get { return user; } }
	}

	// Kept as "key=value" lines in a file under persistentDataPath.
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in prefs) lines.Add(pair.Key + "=" + pair.Value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}

		/// <summary>
		/// Empty because each SetInt already rewrites the file; Unity holds changes until Save or
		/// quit.
		/// </summary>
		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	// Reads the output's Resources folder: a text file (.xml, .txt) is a TextAsset; LoadAll also finds
	// the other asset kinds by their file ending.
	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(Root, path + ext);
				// Only .xml and .txt text assets load here; any other path gives null, where Unity
				// would load that asset.
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> found = new List<Object>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return found.ToArray();
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
			{
				Type kind = KindOf(Path.GetExtension(file).ToLowerInvariant());
				if (kind != systemTypeInstance) continue;
				// A prefab loaded here is an empty asset object, without the saved children or
				// components a Unity prefab brings.
				Object asset = kind == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) } : kind == typeof(GameObject) ? EngineHost.Prefab("") : (Object)Activator.CreateInstance(kind);
				asset.name = Path.GetFileNameWithoutExtension(file);
				found.Add(asset);
			}
			return found.ToArray();
		}

		// As in Unity, a scene object or prefab can't be unloaded this way.
		public static void UnloadAsset(Object assetToUnload)
		{
			if (assetToUnload is GameObject || assetToUnload is Component) Debug.LogError("UnloadAsset may only be used on individual assets");
			else assetToUnload.destroyed = true;
		}

		static Type KindOf(string ext)
		{
			switch (ext)
			{
				case ".xml": case ".txt": return typeof(TextAsset);
				case ".prefab": return typeof(GameObject);
				case ".mat": return typeof(Material);
				case ".png": return typeof(Texture2D);
				case ".wav": case ".ogg": return typeof(AudioClip);
				case ".physicmaterial": return typeof(PhysicMaterial);
				case ".shader": return typeof(Shader);
			}
			return null;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Returns the first live camera, tagged or not; Unity's returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

		// For an orthographic camera: the screen's middle is the camera's position.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, c.z + position.z);
		}
	}
}

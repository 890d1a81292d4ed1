using UnityEngine;

/// <summary>
/// Builds the loading scene, the first scene of a build, in code as Unity does from the scene file:
/// a root with Scene, LoadingSceneHandler and SceneFader over three dots, built inactive, then activated.
/// </summary>
public static class LoadingScene
{
	public static GameObject Build()
	{
		GameObject root = new GameObject("LoadingScene");
		root.active = false;
		root.AddComponent<Scene>();
		GameObject[] dots = new GameObject[3];
		for (int i = 0; i < dots.Length; ++i)
		{
			dots[i] = new GameObject("dot" + i);
			dots[i].transform.parent = root.transform;
			dots[i].transform.localPosition = new Vector3(-20 + 20 * i, 0, 0);
			dots[i].AddComponent<MeshRenderer>();
		}
		root.AddComponent<LoadingSceneHandler>().loading = dots;
		SceneFader fader = root.AddComponent<SceneFader>();
		fader.fadeGameObjects = dots;
		fader.fadeMaterials = new Material[0];
		root.SetActive(true);
		return root;
	}
}

/*
 * Fades the listed objects and materials in on scene entry and out when the scene is about to be
 * left.
 */
using UnityEngine;

public class SceneFader : MonoBehaviour {
	public GameObject[] fadeGameObjects;
	public Material[] fadeMaterials;

	public SceneFader() {
	}

	public void OnEnterScene(object param) {
		FadeIn();
	}

	public void OnWillLeaveScene() {
		FadeOut();
	}

	public void OnLeaveScene() {
	}

	public void FadeOut(float time = .3f) {
		Debug.Log("fadeout : " + gameObject.name + " t :" + time);
		foreach (GameObject go in fadeGameObjects) {
			go.transform.FadeOut(time);
		}
		foreach(Material mat in fadeMaterials) {
			// Materials get half the object duration: 0.3 gives 0.15.
			mat.FadeOut(time/2);
		}
	}

	public void FadeIn(float time = .3f) {
		Debug.Log("fadein : " + gameObject.name + " t :" + time);
		foreach (GameObject go in fadeGameObjects) {
			go.transform.FadeIn(time);
		}
		foreach (Material mat in fadeMaterials) {
			// Both arguments are half the duration, 0.15 each by default.
			mat.FadeIn(time/2, time/2);
		}
	}
}

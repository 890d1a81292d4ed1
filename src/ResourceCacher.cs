/*
 * Preloads every asset under Resources into typed lists, spreading the loads over time, and
 * releases them again on demand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourceCacher : MonoBehaviour
{
	/// <summary>
	/// Each list keeps its loaded assets referenced until Flush; all are public, so they can also
	/// be seen in the Inspector.
	/// </summary>
	public List<Object> _listCacheGameObject = new List<Object>();
	public List<Object> _listCacheMaterial = new List<Object>();
	public List<Object> _listCacheTexture = new List<Object>();
	public List<Object> _listCacheAudioClip = new List<Object>();
	public List<Object> _listCachePhysicMaterial = new List<Object>();
	public List<Object> _listCacheShader = new List<Object>();
	
	void Start() {
		DoCache();
	}
	
	/// <summary>
	/// Calling this again clears the current cache and any load still in progress, then starts the
	/// whole sequence over.
	/// </summary>
	public void DoCache()
	{
		Flush();
		StartCoroutine(ThreadCacheHandler(0.5f, 0.2f));
	}
	
	public void Flush() {
		DestroyAllObject();
		StopAllCoroutines();
	}
	
	void DestroyAllObject() {
		DestroyAllObject(_listCacheGameObject);
		DestroyAllObject(_listCacheMaterial);
		DestroyAllObject(_listCacheTexture);
		DestroyAllObject(_listCacheAudioClip);
		DestroyAllObject(_listCachePhysicMaterial);
		DestroyAllObject(_listCacheShader);
	}
	
	/// <summary>
	/// Non-GameObject assets are unloaded one by one before the list is cleared.
	/// </summary>
	void DestroyAllObject(List<Object> list) {
		for( int i=0; i<list.Count; ++i ) {
			Object obj = list[i];
			// Prefabs are left to Unity once no list holds them.
			if (!(obj is GameObject)) Resources.UnloadAsset(obj);
		}
		list.Clear();
	}
	
	/// <summary>
	/// Runs as a coroutine on the main thread. It loads one asset type per step, waiting between
	/// steps; with Start's values the last type loads no sooner than 0.5 + 5 × 0.2 = 1.5 seconds
	/// after starting.
	/// </summary>
	public IEnumerator ThreadCacheHandler(float waitTime, float waitInterval)
	{
		yield return new WaitForSeconds(waitTime);
		
		// An empty path makes LoadAll search every Resources folder, filtered here to one type.
		Object[] listObject = Resources.LoadAll(string.Empty, typeof(GameObject));
		
		for (int i=0;i<listObject.Length;++i) { _listCacheGameObject.Add(listObject[i]); }
		
		yield return new WaitForSeconds(waitInterval);
		
		listObject = Resources.LoadAll(string.Empty, typeof(Material));
		
		for (int i=0;i<listObject.Length;++i) { _listCacheMaterial.Add(listObject[i]); }
		
		yield return new WaitForSeconds(waitInterval);
		
		listObject = Resources.LoadAll(string.Empty, typeof(Texture2D));
		
		for (int i=0;i<listObject.Length;++i) { _listCacheTexture.Add(listObject[i]); }
		
		yield return new WaitForSeconds(waitInterval);
		
		listObject = Resources.LoadAll(string.Empty, typeof(AudioClip));
		
		for (int i=0;i<listObject.Length;++i) { _listCacheAudioClip.Add(listObject[i]); }
		
		yield return new WaitForSeconds(waitInterval);
		
		listObject = Resources.LoadAll(string.Empty, typeof(PhysicMaterial));
		
		for (int i=0;i<listObject.Length;++i) { _listCachePhysicMaterial.Add(listObject[i]); }
		
		yield return new WaitForSeconds(waitInterval);
		
		listObject = Resources.LoadAll(string.Empty, typeof(Shader));
		
		for (int i=0;i<listObject.Length;++i) { _listCacheShader.Add(listObject[i]); }
	}
}

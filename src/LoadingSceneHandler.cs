/*
 * Shows a looping loading indicator for two seconds after the scene is entered, then switches to
 * IntroScene.
 */
using UnityEngine;

public class LoadingSceneHandler : MonoBehaviour, IHandlerBase, IGameScene{

    public GameObject[] loading;
    private int loadIndex = 0;

    #region IHandlerBase implementation
    public void DoDataExchange ()
    {
	}
	#endregion
	#region IGameScene implementation
	
    public void OnEnterScene (object param)
    {
        Invoke("LoadingDone", 2f);

        for (int i = 0; i < loading.Length; i++)
        {
            loading[i].SetActive(false);
        }
        InvokeRepeating("LoadAnimation", 0.2f, 0.3f);
	}
	
	public void OnLeaveScene ()
	{
	}
	#endregion
    private void LoadAnimation()
    {
        // Cycles through 0 to Length, so with three objects the first 0, 1, 2, then 3 are shown
        // before it starts again at none.
        int index = loadIndex % (loading.Length + 1);
        loadIndex++;

        for (int i = 0; i < loading.Length; i++)
        {
            loading[i].SetActive(i < index);
        }
    }

    private void LoadingDone()
    {

        Scene.ChangeTo("IntroScene", null);

        // Stops the repeating animation started in OnEnterScene.
        CancelInvoke("LoadAnimation");
    }
}

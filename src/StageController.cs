using UnityEngine;

/// <summary>
/// The stage view of the chosen city: its back button returns to the city view, a tapped stage
/// page opens the puzzle view for that stage.
/// </summary>
public class StageController : SingletonMonoBehaviour<StageController>
{
	public GameObject	container		= null;
	public ScrollWindow	scrollWindow	= null;
	
	private StageInfo	_info			= null;
	
	public void SetActiveRecursively(bool active)
	{
		gameObject.SetActiveRecursively(active);
	}
	
	public void Load(StageInfo info)
	{
		_info = info;
	}
	
	void OnMsgScrollEnd(GameObject obj)
	{
		// The stage pages follow the scroll, as UIController scales the page it stands on.
		if( obj == scrollWindow.gameObject ) {
			NotificationCenter.SendMessage(gameObject, "OnMsgScrollEnd");
		}
	}
	
	// The city view's back button points here while the stage view shows.
	void OnBtnViewPrev()
	{
		CityController city = SingletonMonoBehaviour<CityController>.Instance;
		city.SetActiveRecursively(true);
		city.btnPrev.targetObject = city.gameObject;
		
		iTween.Stop(container, true);
		iTween.ScaleTo(container, Vector3.zero, 0.8f);
		iTween.Stop(city.container, true);
		iTween.ScaleTo(city.container, Vector3.one, 0.8f);
		city.container.GetComponent<tk2dChildFadeInOut>().FadeIn(0.2f, 0f);
		
		NotificationCenter.SendMessage(gameObject, "OnMsgSwitchCityView");
	}
	
	void OnBtnStage(GameObject page)
	{
		// The page's index in UIController.stagePage is the stage in the chosen city.
		int index = System.Array.IndexOf(SingletonMonoBehaviour<UIController>.Instance.stagePage, page);
		if( null == _info || index < 0 || index >= _info.listStage.Count ) { return; }
		
		Singleton<AppDocument>.Instance.stage = index;
		NotificationCenter.SendMessage(gameObject, "OnMsgChangeStage");
		NotificationCenter.SendMessage(gameObject, "OnMsgChangeCount");
		NotificationCenter.SendMessage(gameObject, "OnMsgSwitchPuzzleView");
		
		SingletonMonoBehaviour<PuzzleController>.Instance.gameObject.SetActiveRecursively(true);
		SetActiveRecursively(false);
	}
}

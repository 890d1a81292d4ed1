using UnityEngine;

/// <summary>
/// The puzzle view of one stage: its board, the hint popup and the way back to the stage view.
/// It shows while its object is active; the stage view activates it.
/// </summary>
public class PuzzleController : SingletonMonoBehaviour<PuzzleController>
{
	public AudioClip	getStars		= null;
	public GameObject	board			= null;
	public HintPopup	hintPopup		= null;
	
	void Start()
	{
		// Hidden until a stage is chosen; it stays active until now so that it registers itself.
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Blocks left: the active block sprites on the board.
	/// </summary>
	public int GetBlockCount()
	{
		return board.GetComponentsInChildren<tk2dSprite>().Length;
	}
	
	void OnBtnHint()
	{
		AppDocument doc = Singleton<AppDocument>.Instance;
		Stage stage = Singleton<StageContainer>.Instance[doc.city].listStage[doc.stage];
		doc.currentRecord = Singleton<RecordContainer>.Instance.Info.GetCityInfo(stage.name).GetRecordInfoByTagNum(stage.number);
		
		// Popups show by scale.
		hintPopup.record = doc.currentRecord;
		hintPopup.transform.localScale = Vector3.one;
	}
	
	void OnBtnHintPopupClose()
	{
		hintPopup.transform.localScale = Vector3.zero;
	}
	
	void OnBtnViewPuzzlePrev()
	{
		OnBtnHintPopupClose();
		SingletonMonoBehaviour<StageController>.Instance.SetActiveRecursively(true);
		gameObject.SetActiveRecursively(false);
		NotificationCenter.SendMessage(gameObject, "OnMsgSwitchStageView");
	}
}

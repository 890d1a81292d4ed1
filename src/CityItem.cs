using UnityEngine;

/// <summary>
/// One row of the city list; its visuals come entirely from userData and record.
/// </summary>
public class CityItem : MonoBehaviour
{
	// Property
	public tk2dTextMesh		_text					= null;
	public tk2dButton		_button					= null;
	public tk2dSprite		_stageName				= null;
	
	private StageInfo		_userData				= null;
	private Records 		_record					= null;
	/// <summary>
	/// 사용자 정보..
	/// </summary>
	public StageInfo userData {
		get { return _userData; }
		set { _userData = value; }
	}
	/// <summary>
	/// 스테이지 점수 정보..
	/// </summary>
	public Records record {
		get { return _record; }
		set { _record = value; Refresh(); }
	}	
	
	private tk2dSprite		_state					= null;
	
	public void Refresh() {
		if (_record == null) { return; }
		
		string spriteName = "stage_btn_alps_02";
		
		bool locked = _record.IsLocked();
		
		// Each stage counts for three stars; e.g. 10 stages shows "12 / 30".
		_text.text = string.Format("{0} / {1}", _record.AchievementCount(), _record.records.Length * 3);
		_text.Commit();
		
		// Suffix 01 marks the locked sprite, 02 the unlocked one.
		_stageName.spriteName = string.Format("stage_title_{0}_{1}", _userData.name.ToLower(), locked?"01":"02");
		
		spriteName = string.Format("stage_btn_{0}_{1}", _userData.name.ToLower(), locked?"01":"02");
		
		_button.spriteName = spriteName;
		
		// 상태 표시..
		_state.spriteName = locked ? "stage_lock" : "stage_star";
		
		// 텍스트 오브젝트 표시 활성화..
		_text.gameObject.active = locked == false;
	}
	
	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		// 버튼 속성 확보..
		_button = gameObject.GetComponent<tk2dButton>();
		
		// Requires a child "stage" with a tk2dSprite holding a child "text" with a tk2dTextMesh;
		// without them this line throws.
		_state = transform.FindChild("stage").gameObject.GetComponent<tk2dSprite>();
		_text = _state.transform.FindChild("text").gameObject.GetComponent<tk2dTextMesh>();
		
	}
	
	// Start is called just before any of the Update methods is called the first time.
	void Start()
	{
		// 버튼 속성 초기화..
		_button.targetObject = SingletonMonoBehaviour<CityController>.Instance.gameObject;
		// CityController.OnBtnCity looks up CityItem on the pressed object, so the button must sit
		// on this same object.
		_button.messageName = "OnBtnCity";
	}
	
	void Update()
	{
	}
}

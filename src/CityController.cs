using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// CityController
/// </summary>
public class CityController : SingletonMonoBehaviour<CityController>
{
	// Prefabs
	[Serializable]public class Reference {
		public GameObject cityItem					= null;
	}
	
	public Reference reference				= new Reference();

	// Components
	public GameObject		container		= null;
	public tk2dButton		btnPrev			= null;
	public ScrollWindow scrollWindow		= null;
	private Camera			viewCamera		= null;
	
	public GameObject mainBack = null;
	public GameObject mainBack2 = null;
	public tk2dSprite[] listBack = null;
	public tk2dSprite[] listBack2 = null;
	[NonSerialized]public List<CityItem> listCityItem	= new List<CityItem>();
	[NonSerialized]public List<GameObject> listChilds	= new List<GameObject>();
	//-------------------------
	//-- 이벤트 핸들러
	//-------------------------
	// Awake() is called when the script instance is being loaded.
	protected override void Awake()
	{
		// 싱글턴 스크립트는 반드시 추가해주자..
		base.Awake();
		// A duplicate instance stops here, so only the singleton registers observers and builds
		// city items.
		if(this != SingletonMonoBehaviour<CityController>.Instance)
			return;

		// 카메라 참조 얻기--
		this.viewCamera = Camera.main;
		
		// 초기화!!
		Init();
		
		// 등록해주자~~
		NotificationCenter.AddObserver(this.gameObject, "OnMsgSwitchCityView");
		NotificationCenter.AddObserver(this.gameObject, "OnMsgEascpe");
		
		// 발견되는 모든 컨테이너들 게임오브젝트들을 따로 등록..
		Transform[] listTransform = gameObject.GetComponentsInChildren<Transform>();
		// Captured once, including this object itself; objects created later are never toggled by
		// SetActiveRecursively.
		for( int i=0; i<listTransform.Length; ++i ) {
			listChilds.Add(listTransform[i].gameObject);
		}
	}
	
	public void SetActiveRecursively(bool active)
	{
		StopCoroutine("CoSetActiveRecursively");
		// active 상태가 아닐 경우에는 시간을 두고 하위 객체도 active false상태로 변경 처리..
		if( !active ) {
			// Deactivation is staggered over frames, while activation below happens all at once.
			StartCoroutine( "CoSetActiveRecursively", active );
		}
		else {
			for( int i=0; i<listChilds.Count; ++i ) {
				if( listChilds[i].gameObject.active != active ) {	
					listChilds[i].gameObject.active = active;
				}
			}
		}
	}
	
	IEnumerator CoSetActiveRecursively(bool active)
	{
		for( int i=0; i<listChilds.Count; ++i ) {
			if( listChilds[i].gameObject.active != active ) {	
				listChilds[i].gameObject.active = active;
			// Yields only after an actual change, so objects already in the wanted state cost no
			// frame.
			yield return 0;
			}
		}
		yield return 0;
	}
	
	// Start is called just before any of the Update methods is called the first time.
	void Start()
	{	
		// world의 weight 포지션 초기화..
		transform.position = Vector3.zero;
		
		Load();
	}
	
	void Update()
	{
	}
	
	//-------------------------
	//-- 실질적인 구현들..
	//-------------------------
	void Init() {
		// Row spacing is 31% of the orthographic size; e.g. size 160 gives 49.6 units between
		// rows, with the first row 19 units above the origin.
		float cy = viewCamera.orthographicSize * 0.31f;
		
		// Create scroll window items..
		for( int i=0,cnt=5; i<cnt; ++i )
		{
			GameObject newChild = (GameObject)Instantiate(reference.cityItem);
			// Names run "01.CityItem" to "05.CityItem".
			newChild.name = string.Format("{0:D2}.CityItem", listCityItem.Count+1 );
			newChild.transform.parent = scrollWindow.transform;
			newChild.transform.localPosition = (Vector3.down) * i * cy + Vector3.up * 19f;
			
			listCityItem.Add( newChild.GetComponent<CityItem>() );
		}
	}
	
	public void Load() {
		Debug.Log("Load");
		RecordInfo records = Singleton<RecordContainer>.Instance.Info;
		
		for( int i=0; i<listCityItem.Count; ++i ) {
			CityItem city = listCityItem[i];
			StageInfo info = Singleton<StageContainer>.Instance.ListInfo[i];
			Records record = records.GetCityInfo(info.name);
			
			// 레벨 정보 연결..
			city.userData = info;
			// Assigning record triggers CityItem.Refresh, which reads userData, so userData must
			// be set first.
			city.record = record;
		}
	}
	
	private void Refresh() {
		for( int i=0; i<listCityItem.Count; ++i ) {
			listCityItem[i].Refresh();
		}
	}
	
	private void OnMsgScrollEnd( GameObject obj ) {
		// 유효성 체크..
		if (null == obj) { return; }
		// Only this controller's own scroll window is handled.
		if (this.scrollWindow.gameObject != obj) { return; }
		
		ScrollWindow window = this.scrollWindow;
		
		// 스크롤 종료 메시지 알림코드 추가..
		NotificationCenter.SendMessage(gameObject, "OnMsgScrollEnd");
		
		Debug.Log("test");

		// 락킹 설정인 경우에는 스크롤 마진에 의해 락킹을 예약 걸어놨더라도 무시해주자..
		if (window.marginLock == false) { return; }

		// The ray starts one unit in front of the window and points forward, re-testing the
		// release point as a button press.
		Vector3 touchPos = this.viewCamera.ScreenToWorldPoint(Input.mousePosition);
		touchPos.z = this.scrollWindow.transform.position.z - 1;
		
		Ray ray = new Ray(touchPos, Vector3.forward);
		tk2dButton button = tk2dButton.HitTest(ray);

		// 버튼 눌림 처리 발생한 경우..
		if (null != button) {
			// 버튼 사운드 처리..
			// 사운드 설정 처리 체크..
			if( null != button.buttonDownSound && null != button.audio && Singleton<AppDocument>.Instance.config.sfx ) {
				button.audio.PlayOneShot(button.buttonDownSound);
			}
			
			// 버튼 눌림 메시지 처리 되도록하자..
			if (button.enabled == true && null != button.targetObject && button.messageName != string.Empty) {
				button.targetObject.SendMessage(button.messageName, button.gameObject);
			}
		}
	}

	private void OnBtnCity(GameObject obj) {
		if( null == obj ) { return; }
		
		CityItem city = obj.GetComponent<CityItem>();
		if( null == city ) { return; }
		
		// 잠궈진 도시는  처리하지 않도록... 패스~~
		if( city.record.IsLocked() == true ) {
			return;
		}
		
		// 스테이지 선택 정보 적용.. 
		StageInfo info = city.userData;
		info.Load();
		
		// 현재 도시 정보 얻기..
		StageInfo cur_info = Singleton<StageContainer>.Instance[Singleton<AppDocument>.Instance.city];
		
		mainBack.gameObject.SetActiveRecursively(true);
		mainBack.GetComponent<tk2dChildFadeInOut>().RestoreList();
		// This backdrop still shows the previous city, because the city index changes only further
		// down.
		listBack[0].spriteName = string.Format("{0}_top", cur_info.name.ToLower());
		listBack[1].spriteName = string.Format("{0}_bottom", cur_info.name.ToLower());
		
		// 도시 번호 변경..
		Singleton<AppDocument>.Instance.city = info.number - 1;
		
		// event: change city..
		NotificationCenter.SendMessage(gameObject, "OnMsgChangeCity");
		
		// 스코어 전환..
		SingletonMonoBehaviour<StageController>.Instance.Load(info);
		
		// The city view shrinks over 0.8 s and the stage view grows after 0.5 s, so they overlap
		// for 0.3 s; both fades take a quarter, 0.2 s.
		float duration = 0.8f;
		float delay = 0.5f;

		// From here the back button routes to StageController.
		btnPrev.targetObject = SingletonMonoBehaviour<StageController>.Instance.gameObject;

		//StageController			
		GameObject stageContainer = SingletonMonoBehaviour<StageController>.Instance.container;
		SingletonMonoBehaviour<StageController>.Instance.SetActiveRecursively(true);
		
		// 나감 연출 처리..
		iTween.Stop(container, true);
		iTween.ScaleTo(container, Vector3.zero, duration);
		container.GetComponent<tk2dChildFadeInOut>().FadeOut(duration/4, 0f);
		
		// 들오는 연출 처리..
		iTween.ScaleTo(stageContainer, iTween.Hash("scale", Vector3.one, "time", duration, "delay", delay, "oncomplete", "OnMsgPostBtnCity", "oncompletetarget", this.gameObject));
		stageContainer.GetComponent<tk2dChildFadeInOut>().FadeIn(duration/4, delay);
		

		// 메시지 전송.. 스테이지 뷰 전환은 UIController 에서 처리됨으로 UIController에 메시지 전송..
		NotificationCenter.SendMessage(this.gameObject, "OnMsgSwitchStageView");
		
		StageInfo new_info = Singleton<StageContainer>.Instance[Singleton<AppDocument>.Instance.city];
		// The new city's backdrop is set before the old one fades out over 1 s.
		listBack2[0].spriteName = string.Format("{0}_top", new_info.name.ToLower());
		listBack2[1].spriteName = string.Format("{0}_bottom", new_info.name.ToLower());
		mainBack.GetComponent<tk2dChildFadeInOut>().FadeOut(1f, 0f);
	}

	private void OnMsgPostBtnCity() {
		DelayedDeactivate();
	}
	
	private void DelayedDeactivate() {
		SingletonMonoBehaviour<CityController>.Instance.SetActiveRecursively(false);
		mainBack.SetActiveRecursively(false);
	}
	
	void OnBtnViewPrev()
	{
		Debug.Log("OnBtnPrev 1 " + this.ToString());
	}
	
	void OnMsgSwitchCityView()
	{
		Refresh();
	}	
	
	void OnMsgEascpe() {
		// Escape is ignored while the city view is scaled to zero, i.e. while the stage view is
		// showing.
		if( container.transform.lossyScale == Vector3.zero )	{
			return;
		}
		
		PriveLio.Platform.SystemAlert(Locale.GetString("popup_back_title"), Locale.GetString("popup_back_context"),
			Locale.GetString("popup_common_btn_yes"), Locale.GetString("popup_common_btn_no"),
			delegate(bool isOK){
				if( isOK ){
					OnMsgApplicationQuit();
				}
			}
		);
	}
	
	void OnMsgApplicationQuit() {
		Application.Quit();
	}
}

/*
 * Drives the hint popup for one puzzle record. It shows the owned hint count, lets the player use
 * or remove a hint on that record, and buys hint packs after a confirmation and a store purchase.
 * It also gives a one-time reward of five hints for opening a review. Assigning record triggers a
 * refresh. Changes reach other objects through NotificationCenter: this class listens for
 * OnMsgChangeHint and sends OnMsgUsedHint. On OSX editor and iPhone, system alerts confirm each
 * action first; elsewhere most actions run at once.
 */
using UnityEngine;

public class HintPopup : MonoBehaviour
{
	public tk2dButton btnBuy5Hint					= null;
	public tk2dButton btnBuy15Hint					= null;
	public tk2dButton btnUseHint					= null;
	public tk2dButton btnDeleteHint					= null;
	public tk2dButton btnAskForReviewGet			= null;
	public tk2dButton btnAskForReviewWait			= null;
	public tk2dTextMesh	textHint					= null;
	
	private Record		_record						= null;
	/// <summary>
	/// Refresh does nothing while _record is null, so until a record is set, only Start fills in
	/// the hint text.
	/// </summary>
	public Record record { set { _record = value; Refresh(); } }
	
	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		NotificationCenter.AddObserver(this.gameObject, "OnMsgChangeHint");
	}
	
	// Start is called just before any of the Update methods is called the first time.
	void Start()
	{
		textHint.text = string.Format("x {0}", Singleton<AppDocument>.Instance.config.hint.ToString());
		textHint.Commit();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void OnApplicationPause( bool pause ) {
		// Runs only on resume, and only while the popup is active and not hidden by a zero scale;
		// the half-second delay then reloads buttons and count from config.
		if( false == pause && gameObject.active && gameObject.transform.lossyScale != Vector3.zero ) {
			Invoke("Refresh", 0.5f);
		}
	}

	void Refresh() {
		
		if( null == _record ) { return; }
		
		// Exactly one of the use/delete buttons is shown, matching whether this record already has
		// its hint applied; the review buttons follow the same one-of-two rule on config.review.
		btnUseHint.gameObject.active = (_record.hint == false);
		btnDeleteHint.gameObject.active = (_record.hint == true);
		
		textHint.text = string.Format("x {0}", Singleton<AppDocument>.Instance.config.hint.ToString());
		textHint.Commit();
		
		// 버튼 선택 보정 처리..
		bool review = Singleton<AppDocument>.Instance.config.review;
		btnAskForReviewGet.gameObject.active = !review;
		btnAskForReviewWait.gameObject.active = review;
	}

	void OnBtnBuy5Hint()
	{
		PlatformUI.Instance.SetupStore();
		string message = string.Format(Locale.GetString("popup_purchase_confirm"), Locale.GetString("popup_hint") + " 5");
		PriveLio.Platform.SystemAlert(Locale.GetString("popup_buy"), message, Locale.GetString("popup_common_btn_yes"), Locale.GetString("popup_common_btn_no"),
			delegate(bool isOK){
				if( isOK ){
					string key = "com.privelio.breaktheice.hintspack.5";
					
					// The store key depends on the platform flag. The purchase callback grants
					// hints only when success is true, so a cancelled or failed purchase changes
					// nothing.
					key = AutoActivatorSingleton<PlatformInfo>.Instance.useTstore ?  "0900528171" : "com.privelio.breaktheice.hintspack.5";
					
					PriveLio.Store.UncleBill.AskForBuy(key, true, delegate(bool success) {
						if (success) {
							OnMsgBuy5Hint();
						}
					});
				}
			}
		);		
	}
	
	void OnBtnBuy15Hint()
	{
		PlatformUI.Instance.SetupStore();	
		string message = string.Format(Locale.GetString("popup_purchase_confirm"), Locale.GetString("popup_hint") + " 15");
		PriveLio.Platform.SystemAlert(Locale.GetString("popup_buy"), message, Locale.GetString("popup_common_btn_yes"), Locale.GetString("popup_common_btn_no"),
			delegate(bool isOK){
				if( isOK ){
					string key = "com.privelio.breaktheice.hintspack.15";
					
					key = AutoActivatorSingleton<PlatformInfo>.Instance.useTstore ?  "0900528172" : "com.privelio.breaktheice.hintspack.15";
					
					PriveLio.Store.UncleBill.AskForBuy(key, true, delegate(bool success) {
						if (success) {
							OnMsgBuy15Hint();
						}
					});
				}
			}
		);

	}
	
	void OnMsgBuy5Hint()
	{
		Debug.Log("OnMsgBuy5Hint");
		// The coroutine is started on this component, so it stops if this popup's object is
		// deactivated before it finishes.
		StartCoroutine( SingletonMonoBehaviour<UIController>.Instance.AddHintsCountProcess(0.1f, 5, true) );
	}
	
	void OnMsgBuy15Hint()
	{
		Debug.Log("OnMsgBuy15Hint");
		StartCoroutine( SingletonMonoBehaviour<UIController>.Instance.AddHintsCountProcess(0.1f, 15, true) );
	}
	
	void OnMsgChangeHint() {
		Refresh();
		// Adding hints is expected to raise OnMsgChangeHint; the popup then redraws and asks the
		// puzzle to close it 0.1 seconds later.
		Invoke("Close", 0.1f);
	}
	
	void OnBtnUseHint() {
		if( _record.hint == true ) {
			return;
		}
		
		// With no hints left, only OSX editor and iPhone show an alert; other platforms return
		// silently.
		if( Singleton<AppDocument>.Instance.config.hint <= 0 ) {
			
			if( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer ) {
				PriveLio.Platform.SystemAlert(Locale.GetString("popup_useHint_title"), Locale.GetString("popup_useHint_context_nothave"),
					Locale.GetString("popup_useHint_btn_nothave"));
			}
			return;
		}
		
		if( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer ) {
		
			PriveLio.Platform.SystemAlert(Locale.GetString("popup_useHint_title"), Locale.GetString("popup_useHint_context_have"), 
				Locale.GetString("popup_useHint_btn_have"), Locale.GetString("popup_common_btn_no"),			
				delegate(bool isOK){
					if( isOK ){
						OnMsgHintButtonClicked("USE");
					}
				}
			);
		}
		else {
			OnMsgHintButtonClicked("USE");
		}
	}
	
	void OnBtnDeleteHint() {
		if( _record.hint == false ) {
			return;
		}
	
		if( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer ) {
			
			PriveLio.Platform.SystemAlert(Locale.GetString("popup_deleteHint_title"), Locale.GetString("popup_deleteHint_context"),
				Locale.GetString("popup_deleteHint_btn"), Locale.GetString("popup_common_btn_no"),
				delegate(bool isOK){
					if( isOK ){
						OnMsgHintButtonClicked("DELETE");
					}
				}
			);
		}
		else {
			OnMsgHintButtonClicked("DELETE");
		}
	}

	void OnBtnAskForReview() {
		if( Singleton<AppDocument>.Instance.config.review == true)
		{
			return;
		}
		
		if( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer ) {
			AutoActivatorSingleton<EtceteraHelper>.Instance.InitAskForReview(this.gameObject);
			AutoActivatorSingleton<EtceteraHelper>.Instance.AskForReview(Locale.GetString("popup_askforreview_title"), Locale.GetString("popup_askforreview_context"));
		}
		else {
			// Off those platforms, the event name stored in the review data is invoked as a method
			// of this component after 0.5 seconds, for example OnMsgAskForReviewWillOpenMarket if
			// that is the stored name.
			Invoke(AutoActivatorSingleton<EtceteraHelper>.Instance.askForReview.willOpenMarketEvent, 0.5f);
		}
	}

	void OnMsgTstoreAskForReview() {
		EtceteraHelper.AskForReviewData data = AutoActivatorSingleton<EtceteraHelper>.Instance.askForReview;
		// Fires the market-open event on the stored target before opening the link, so the reward
		// logic runs even if the link leaves the app.
		data.targetObject.SendMessage(data.willOpenMarketEvent);
		
		TstoreLink.TstoreLinkAction(data.appTstore);
	}
	
	void OnMsgHintButtonClicked(string message) {
		// Accepts the internal words USE and DELETE, or the localized yes/no labels, which act as
		// USE and DELETE; any other text is ignored and nothing is saved.
		if( message == "USE" || message == "DELETE" || message == Locale.GetString("popup_common_btn_yes") || message == Locale.GetString("popup_common_btn_no")) {
			if( message == "USE" || message == Locale.GetString("popup_common_btn_yes")) {
				// Using a hint spends one from the global count and marks this record; deleting
				// only clears the mark and gives nothing back.
				Singleton<AppDocument>.Instance.config.hint --;
				_record.hint = true;
			}
			else if( message == "DELETE" || message == Locale.GetString("popup_common_btn_no")) {
				_record.hint = false;
			}
			
			// The record store is saved before OnMsgUsedHint goes out, so listeners see the stored
			// state.
			Singleton<RecordContainer>.Instance.Save();
			NotificationCenter.SendMessage(this.gameObject, "OnMsgUsedHint");
			
			Refresh();
		}
	}
	
	void Close() {
		// The close request goes to the puzzle controller only while it is active; otherwise the
		// call does nothing.
		if(SingletonMonoBehaviour<PuzzleController>.Instance.active) {
			SingletonMonoBehaviour<PuzzleController>.Instance.gameObject.SendMessage("OnBtnHintPopupClose");
		}
	}
	
	void OnMsgAskForReviewWillOpenMarket(){
		if(Singleton<AppDocument>.Instance.config.review){ return; }
		// The flag is set before hints are granted, so a second call returns at the guard and the
		// five-hint reward is given at most once.
		Singleton<AppDocument>.Instance.config.review = true;
		StartCoroutine( SingletonMonoBehaviour<UIController>.Instance.AddHintsCountProcess(0.5f, 5, true) );
		Singleton<AppDocument>.Instance.FreeHintsNotificaton();
	}
	
	void OnMsgAskForReviewRemindMeLate(){
		
	}
	
	void OnMsgAskForReviewDontAskAgain(){
		
	}
}

/*
 * Runs app-wide startup, per-frame work and pause handling for the Unity app. Awake does the
 * singleton setup and may start the platform login. Any copy other than the singleton instance
 * stops there. The kept instance survives scene loads, aligns saved records with the stage data,
 * fixes the frame rate, loads the bundle and runs a first document update. Start schedules helper
 * calls and starts the background music. Each frame updates the document with its current focus
 * and broadcasts the back key through NotificationCenter.
 */
using UnityEngine;

using TouchScript;

using PriveLio;

/// <summary>
/// The main app controller.
/// </summary>
public partial class AppController : SingletonMonoBehaviour<AppController> {
	protected override void Awake() {
		base.Awake();
		
		// Platform.Init runs before the duplicate check, so a second copy may also reach it.
		if(!Social.localUser.authenticated)
			Platform.Init();
		
		if (this != SingletonMonoBehaviour<AppController>.Instance)
			return;
		
		Debug.Log("AppController::Awake()");
		
        DontDestroyOnLoad(gameObject);
		
        // Records are normalized against the stage data once, before the first document update.
        Singleton<RecordContainer>.Instance.Info.Normalize(Singleton<StageContainer>.Instance);
		
        Application.targetFrameRate = 60;
        Bundle.Load();
        Singleton<AppDocument>.Instance.Update(false);
    }
	
    private void Start() {
        Debug.Log("AppController::Start()");
		
		if (Bundle.lite)
			AutoActivatorSingleton<AdBannerHelper>.Instance.Invoke("createBanner", 7f);
		
		AutoActivatorSingleton<TapjoyHelper>.Instance.Invoke("requestTapjoyConnect", 0.1f);
		
		// The music is muted whenever the config's bgm flag is false.
		audio.mute = ! Singleton<AppDocument>.Instance.config.bgm;
		audio.volume = 0.1152174f;
		audio.Play();
		
        Singleton<AppDocument>.Instance.FreeHintsNotificaton();
    }
	
	private void Update() {
        Singleton<AppDocument>.Instance.Update(Singleton<AppDocument>.Instance.focus);
		
		// The back key.
		if (Input.GetKeyDown(KeyCode.Escape))
			NotificationCenter.SendMessage(gameObject, "OnMsgEascpe");
    }
	
    private void OnApplicationPause(bool pause) {
		Debug.Log("AppController::OnApplicationPause : " + pause);
		bool focus = ! pause;
        // A repeat of the same pause state is ignored, so the update below runs once per change.
        if (Singleton<AppDocument>.Instance.focus == focus) return;
        // Update runs before focus changes, so the last update still sees the old value: pausing
        // calls Update(true) and only then sets focus to false.
        Update();
        Singleton<AppDocument>.Instance.focus = focus;
    }

    private void OnApplicationFocus(bool focus) {
		Debug.Log("AppController::OnApplicationFocus : " + focus);
    }

    private void OnApplicationQuit() {
    }
}

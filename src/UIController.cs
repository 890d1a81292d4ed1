/*
 * Drives the HUD of the city, stage and puzzle views. It reads the current city, stage, move count
 * and settings from the AppDocument and StageContainer singletons. Labels are refreshed by
 * handlers whose names are registered with NotificationCenter in Awake. Each view switch shows
 * elements with SimpleAnimation Play and hides them with Reverse. The config toggles, the
 * ad-removal purchase and the restore all write their results to the shared AppDocument config or
 * Bundle and persist them through RecordContainer.Save. _bShowConfig tracks whether the three
 * config buttons are out, and every view switch resets it to false.
 */
using UnityEngine;
using System.Collections;

public class UIController : SingletonMonoBehaviour<UIController>
{
	// camera
	public Camera[] listCamera;

	// city text
	public tk2dSprite textCity = null;

	// stage text
	public tk2dTextMesh textStage = null;

	// count in stage
	public tk2dTextMesh textCountLite = null;
	public GameObject textPageStageLite;
	
	// stage information
	public GameObject[] stagePage = null;
		
	// stage select mode
	public tk2dButton btnStagePrev;
	/// <summary>
	/// Only DisableButton and EnableButton touch this button in this class.
	/// </summary>
	public tk2dButton btnStageRestart;
	public tk2dButton btnStageNext;
	public tk2dButton btnViewStagePrev;
	public tk2dButton btnViewPuzzlePrev;
	public tk2dButton btnUndoPrev;
	public tk2dButton btnHint;
	public tk2dButton btnConfig;
	public tk2dButton btnConfigBgm;
	public tk2dButton btnConfigSfx;
	public tk2dButton btnConfigTip;
	public tk2dButton btnInAppAD;
	public tk2dButton btnRestore;
		
	// common buildings
	public GameObject plane;

    // config open
    private bool _bShowConfig = false;

	// achievement view
	public GameObject[] listStarClear;
	public GameObject[] listStarBest;
    public GameObject particleStar;

    //animation variables
	private float _reverse_time = 0.1f;
	private float _play_time = 0.4f;
	private float _animation = 0.5f;

    protected override void Awake()
    {        
        base.Awake();

        // An instance that is not the singleton returns here, so only the singleton subscribes to
        // messages and sets animation offsets.
        if (this != SingletonMonoBehaviour<UIController>.Instance)
        {
            return;
        }

        // 도시, 스테이지, 갯수 프레임워크
        NotificationCenter.AddObserver( this.gameObject, "OnMsgChangeCity");
        NotificationCenter.AddObserver( this.gameObject, "OnMsgChangeStage");
        NotificationCenter.AddObserver( this.gameObject, "OnMsgChangeCount");
        NotificationCenter.AddObserver( this.gameObject, "OnMsgSwitchCityView");
        NotificationCenter.AddObserver( this.gameObject, "OnMsgSwitchStageView");
        NotificationCenter.AddObserver( this.gameObject, "OnMsgSwitchPuzzleView");
        NotificationCenter.AddObserver( this.gameObject, "OnMsgScrollEnd");
		
		// For Intro Animation
		float distance = 7.0f;
		textCity.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance;
		textStage.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance;
		textCountLite.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance*2;
		textPageStageLite.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.down*distance*2.5f;
		btnViewStagePrev.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance;
		btnViewPuzzlePrev.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance;
		btnUndoPrev.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance;
		btnHint.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance;
		btnConfigBgm.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.right*distance;
		btnConfigSfx.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.right*distance;
		btnConfigTip.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.right*distance;
		btnInAppAD.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance;
		btnRestore.gameObject.GetComponent<SimpleAnimation>().offset = Vector3.up*distance;
    }
	
	// Use this for initialization
	void Start () 
    {
		// Posts the change messages this object registered for in Awake, then the city-view
		// switch, and finally OnMsgChangeConfig after the config sprites are set.
		NotificationCenter.SendMessage( this.gameObject, "OnMsgChangeCity");
		NotificationCenter.SendMessage( this.gameObject, "OnMsgChangeStage");
		NotificationCenter.SendMessage( this.gameObject, "OnMsgChangeCount");
		
		NotificationCenter.SendMessage( this.gameObject, "OnMsgSwitchCityView");
        plane.active = true;
        RecalcLayout();
        NotificationCenter.SendMessage(this.gameObject, "OnMsgChangeConfig");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void RecalcLayout()
	{        
        // Each config button sprite is chosen from its saved flag, so the buttons match the stored
        // settings after every toggle.
        btnConfigBgm.spriteName = Singleton<AppDocument>.Instance.config.bgm ? "play_btn_bgm_on" : "play_btn_bgm_off";
        btnConfigSfx.spriteName = Singleton<AppDocument>.Instance.config.sfx ? "play_btn_sfx_on" : "play_btn_sfx_off";
        btnConfigTip.spriteName = Singleton<AppDocument>.Instance.config.tip ? "play_btn_tip_on" : "play_btn_tip_off";
	}
	
	void OnMsgChangeCity()
	{
        // The sprite name comes from the current city's name in lower case. For example, a city
        // named "Rome" gives "stage_title_rome_02".
        StageInfo info = Singleton<StageContainer>.Instance[Singleton<AppDocument>.Instance.city];
		string spriteName = string.Format( "stage_title_{0}_02", info.name.ToLower() );

		textCity.spriteName = spriteName;
	}
	
	void OnMsgChangeStage()
	{
        Stage stage = Singleton<StageContainer>.Instance[Singleton<AppDocument>.Instance.city].listStage[Singleton<AppDocument>.Instance.stage];
		textStage.text = string.Format("{0}", stage.number);
		// A tk2dTextMesh needs Commit before a text change appears.
		textStage.Commit();
	}
	
	void OnMsgChangeCount()
	{
   		Stage stage = Singleton<StageContainer>.Instance[Singleton<AppDocument>.Instance.city].listStage[Singleton<AppDocument>.Instance.stage];
        Debug.Log("Move Count "+Singleton<AppDocument>.Instance.moveCount);
		// The count shown is the stage's hint count plus 2 minus the moves made. For example, 3
		// hints and 1 move show "x4".
		textCountLite.text = string.Format("x{0}", stage.listHint.Count + 2 - Singleton<AppDocument>.Instance.moveCount );
		textCountLite.Commit();
		// The undo button is only shown or hidden while the puzzle still has blocks. It appears
		// once at least one move is made and hides again at zero moves.
		if(SingletonMonoBehaviour<PuzzleController>.Instance.GetBlockCount()!=0)
		{
			if(Singleton<AppDocument>.Instance.moveCount>0)
			{
				btnUndoPrev.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
			}
			else
			{
				btnUndoPrev.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
			}
		}
	}
	
	void OnMsgScrollEnd()
	{
		ScrollWindow window = SingletonMonoBehaviour<StageController>.Instance.scrollWindow;
		// The scroll index is negated, then clamped into the page range. For example, a scroll
		// index of -2 selects page 2, and a value past the last page selects the last page.
		int index = window.GetScrollIndex() * -1;
		
		if( index < 0 )
		{
			index = 0;
		}
		else if( index >= stagePage.Length )
		{
			index = stagePage.Length-1;
		}
		
		for( int i=0; i <stagePage.Length; ++i)
		{
			// The selected page is drawn at full scale and every other page at half scale.
			stagePage[i].transform.localScale = Vector3.one * (i==index ? 1.0f : 0.5f);
		}
	}

	void OnBtnConfig()
	{
        // Showing passes 0, 0.1 and 0.2 from BGM to tip. Hiding passes 0.3, 0.2 and 0.1, the
        // reverse order. Both use half of _animation, which is 0.25.
        if (!_bShowConfig)
        {
			btnConfigBgm.gameObject.GetComponent<SimpleAnimation>().Play(0.0f, _animation*0.5f); // show
			btnConfigSfx.gameObject.GetComponent<SimpleAnimation>().Play(0.1f, _animation*0.5f); // show
			btnConfigTip.gameObject.GetComponent<SimpleAnimation>().Play(0.2f, _animation*0.5f); // show
        }
        else
        {
			btnConfigBgm.gameObject.GetComponent<SimpleAnimation>().Reverse(0.3f, _animation*0.5f);
			btnConfigSfx.gameObject.GetComponent<SimpleAnimation>().Reverse(0.2f, _animation*0.5f);
			btnConfigTip.gameObject.GetComponent<SimpleAnimation>().Reverse(0.1f, _animation*0.5f);
        }

        _bShowConfig = !_bShowConfig;
	}
	
	void OnBtnConfigBgm()
	{
        // 배경 음악 설정 전환
        Singleton<AppDocument>.Instance.config.bgm = !Singleton<AppDocument>.Instance.config.bgm;
        // BGM takes effect right away by muting AppController's audio source, so mute is always
        // the opposite of the saved flag.
        SingletonMonoBehaviour<AppController>.Instance.audio.mute = !Singleton<AppDocument>.Instance.config.bgm;
		
        Singleton<RecordContainer>.Instance.Save();
        RecalcLayout();

	}

	void OnBtnConfigSfx()
	{
        // sfx 설정 전환
        Singleton<AppDocument>.Instance.config.sfx = !Singleton<AppDocument>.Instance.config.sfx;
        // SFX is not applied here. The change is only posted as OnMsgChangeConfig, and ImpactStar
        // reads the flag when it plays.
        NotificationCenter.SendMessage(this.gameObject, "OnMsgChangeConfig");

        Singleton<RecordContainer>.Instance.Save();
        RecalcLayout();
	}

	void OnBtnConfigTip()
	{
        // 힌트 버튼을 on off 가능하도록 한다.
        Singleton<AppDocument>.Instance.config.tip = !Singleton<AppDocument>.Instance.config.tip;
        NotificationCenter.SendMessage(this.gameObject, "OnMsgChangeTip");
        
        Singleton<RecordContainer>.Instance.Save();
        RecalcLayout();

        // Called after the tip setting has been toggled and saved.
        Singleton<AppDocument>.Instance.FreeHintsNotificaton();
    }
	
	void OnBtnInAppAD()
	{
	    Debug.Log("OnBtnInAppAD");
	    
		// Only lite bundles can buy ad removal. In a full bundle the button does nothing.
		if(!Bundle.lite)
		{
			return;
		}
		
		PlatformUI.Instance.SetupStore();
		
		// popup_purchase_confirm is used as a format string, and its {0} receives the fee text.
		string message = Locale.GetString("popup_adfree_desc")+"\n"+
						 string.Format( Locale.GetString("popup_purchase_confirm"), Locale.GetString("popup_adfee") );
		
		 
		PriveLio.Platform.SystemAlert( Locale.GetString("popup_buy"), message, Locale.GetString("popup_common_btn_yes"), Locale.GetString("popup_common_btn_no"), ( bool isOK ) => 
		{
			Debug.Log(isOK);
			if( isOK ) 
			{
                string productIdentifier = "YOUR_REMOVE_AD_PRODUCT_ID";
				// The Tstore flag selects a different product identifier for both purchase and
				// restore.
				if(AutoActivatorSingleton<PlatformInfo>.Instance.useTstore)
				{
					productIdentifier = "YOUR_TSTORE_PRODUCT_ID";
				}
				
				PriveLio.Store.UncleBill.AskForBuy( productIdentifier, true, (bool success) =>
				{
					if( success )
					{
						// This lite check means the unlock runs once. After it, lite is false and
						// saved, so a later success grants nothing. The unlock cancels the pending
						// banner creation, destroys the banner, hides both store buttons, adds 5
						// hints and posts OnMsgChangeHint.
						if(Bundle.lite)
						{
							Bundle.lite = false;
							Bundle.Save();
							AutoActivatorSingleton<AdBannerHelper>.Instance.CancelInvoke("createBanner");
							AutoActivatorSingleton<AdBannerHelper>.Instance.destroyBanner();
							RecalcLayout();
							btnInAppAD.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
							btnRestore.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);

							Singleton<AppDocument>.Instance.config.hint += 5;
							Singleton<RecordContainer>.Instance.Save();
							NotificationCenter.SendMessage( this.gameObject, "OnMsgChangeHint" );
						}
					}
				});
			} 
		});
	}
	
	void OnBtnRestore()
	{
	    Debug.Log("OnBtnRestoree");
	    
		// The callback gets the restored product identifiers. If it is null or lacks this build's
		// identifier, nothing changes.
		PriveLio.Store.UncleBill.RestoreAllPurchases( (string[] callback) =>
		{
			string productIdentifier = "YOUR_REMOVE_AD_PRODUCT_ID";
			if(AutoActivatorSingleton<PlatformInfo>.Instance.useTstore)
			{
				productIdentifier = "YOUR_TSTORE_PRODUCT_ID";
			}
			
			if( callback != null && System.Array.IndexOf( callback, productIdentifier ) >= 0 )
			{
                // This is the same unlock as a successful purchase, guarded by lite in the same
                // way, so repeated restores add the 5 hints only once.
                if(Bundle.lite)
                {
                    Bundle.lite = false;
                    Bundle.Save();
                    AutoActivatorSingleton<AdBannerHelper>.Instance.CancelInvoke("createBanner");
                    AutoActivatorSingleton<AdBannerHelper>.Instance.destroyBanner();
                    RecalcLayout();
                    btnInAppAD.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
                    btnRestore.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);

                    Singleton<AppDocument>.Instance.config.hint += 5;
                    Singleton<RecordContainer>.Instance.Save();
                    NotificationCenter.SendMessage( this.gameObject, "OnMsgChangeHint" );
                }
			}
		});
	}
	
	/// <summary>
	/// Covers six navigation buttons. The hint, config and store buttons are not included here.
	/// </summary>
	void DisableButton()
	{
	    btnStagePrev.enabled = false;
	    btnStageRestart.enabled = false;
	    btnStageNext.enabled = false;
	    btnViewStagePrev.enabled = false;
	    btnViewPuzzlePrev.enabled = false;
	    btnUndoPrev.enabled = false;
	}
	
	void EnableButton()
	{
	    btnStagePrev.enabled = true;
	    btnStageRestart.enabled = true;
	    btnStageNext.enabled = true;
	    btnViewStagePrev.enabled = true;
	    btnViewPuzzlePrev.enabled = true;
	    btnUndoPrev.enabled = true;
	}
	
	/// <summary>
	/// The city view hides the stage labels and puzzle buttons. In lite bundles it shows the
	/// ad-removal button, and it shows restore only when the Tstore flag is off. It then collapses
	/// the config buttons and rescales the stage pages.
	/// </summary>
	void OnMsgSwitchCityView()
	{
		textCity.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
 		textStage.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		textCountLite.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		textPageStageLite.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnViewStagePrev.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnViewPuzzlePrev.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnUndoPrev.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnHint.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);

		if(Bundle.lite)
		{
			btnInAppAD.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
			if(!AutoActivatorSingleton<PlatformInfo>.Instance.useTstore)
			{
				btnRestore.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
			}
		}
		
		// Reset together with the collapse so that the next OnBtnConfig press shows the buttons
		// again.
		_bShowConfig = false;
		btnConfigBgm.gameObject.GetComponent<SimpleAnimation>().Reverse(0.0f, _animation*0.5f);
		btnConfigSfx.gameObject.GetComponent<SimpleAnimation>().Reverse(0.1f, _animation*0.5f);
		btnConfigTip.gameObject.GetComponent<SimpleAnimation>().Reverse(0.2f, _animation*0.5f);
		OnMsgScrollEnd();
	}
	
	void OnMsgSwitchStageView()
	{
		// The stage view shows the city title, the page label and the back-to-stage button, and
		// hides everything else.
		textCity.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
		textStage.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		textCountLite.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		textPageStageLite.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
		btnViewStagePrev.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
		btnViewPuzzlePrev.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnUndoPrev.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnHint.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnInAppAD.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnRestore.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);

        _bShowConfig = false;
		btnConfigBgm.gameObject.GetComponent<SimpleAnimation>().Reverse(0.0f, _animation*0.5f);
		btnConfigSfx.gameObject.GetComponent<SimpleAnimation>().Reverse(0.1f, _animation*0.5f);
		btnConfigTip.gameObject.GetComponent<SimpleAnimation>().Reverse(0.2f, _animation*0.5f);

		OnMsgScrollEnd();
	}
	
	void OnMsgSwitchPuzzleView()
	{
		textCity.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		textStage.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
		textCountLite.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
		textPageStageLite.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnViewStagePrev.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnViewPuzzlePrev.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
		// Undo starts hidden. OnMsgChangeCount shows it once a move is made.
		btnUndoPrev.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnHint.gameObject.GetComponent<SimpleAnimation>().Play(_play_time, _animation); // show
		btnInAppAD.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);
		btnRestore.gameObject.GetComponent<SimpleAnimation>().Reverse(_reverse_time, _animation);

        _bShowConfig = false;
		btnConfigBgm.gameObject.GetComponent<SimpleAnimation>().Reverse(0.0f, _animation*0.5f);
		btnConfigSfx.gameObject.GetComponent<SimpleAnimation>().Reverse(0.1f, _animation*0.5f);
		btnConfigTip.gameObject.GetComponent<SimpleAnimation>().Reverse(0.2f, _animation*0.5f);

		// Navigation is blocked for one second after entering the puzzle view. Invoke finds
		// EnableButton by its name, so renaming that method breaks the re-enable.
		DisableButton();
		Invoke("EnableButton", 1.0f);

	}
	
	/// <summary>
	/// Stars with an index below count are activated and animated, and the rest are deactivated and
	/// skipped. For example, count 2 animates stars 0 and 1.
	/// </summary>
	public void ChangeAchievement(int count)
	{
		for( int i=0; i < listStarClear.Length; ++i )
		{
			listStarClear[i].active = ( count <= i ? false : true );

            if (listStarClear[i].active == false)
            {
                continue;
            }
            

            float time = 0.6f;
            // Each star flies in from 20*(i-1) along x, so star 0 starts at -20, star 1 at 0 and
            // star 2 at +20. It shrinks from ten times its scale, and its delay grows by 0.2 per
            // star, giving 0.8, 1.0 and 1.2.
            float delay = 0.8f + i * 0.2f;
			Vector3 offset = listStarClear[i].transform.localPosition + Vector3.right*20.0f*(i-1);
			// When the move ends, iTween calls ImpactStar2 on this object by name and passes the
			// star as its parameter.
			iTween.MoveFrom(listStarClear[i], iTween.Hash("position", offset, "time", time, "delay", delay, "islocal", true, "easetype", "easeInQuart", "oncomplete", "ImpactStar2", "oncompletetarget", this.gameObject, "oncompleteparams", listStarClear[i]));
			iTween.ScaleFrom(listStarClear[i], iTween.Hash("scale", Vector3.one * 10f, "time", time, "delay", delay, "islocal", true, "easetype", "easeInQuart"));
			// The sound is scheduled 0.1 s before the move ends. For star 0 that is 0.6 + 0.8 -
			// 0.1 = 1.3 s.
			Invoke("ImpactStar", time+delay-0.1f);

			// Puts back the colours saved by the previous fade before a new one starts. FadeIn is
			// ignored while an earlier fade is still running.
			listStarClear[i].GetComponent<tk2dChildFadeInOut>().RestoreList();
			listStarClear[i].GetComponent<tk2dChildFadeInOut>().FadeIn( time+0.2f, delay+0.3f);
		}
	}

    void ImpactStar2(GameObject star)
    {
        // The particle is spawned at the star's position, one unit along -z.
        GameObject particle= (GameObject)Object.Instantiate(particleStar, star.transform.position + Vector3.back, Quaternion.identity);
        particle.GetComponent<ParticleEmitter>().emit = true;
    }
    
    void ImpactStar() 
    {
		// The star sound plays only while the SFX setting is on.
		if (Singleton<AppDocument>.Instance.config.sfx == true)
		{
        	SingletonMonoBehaviour<PuzzleController>.Instance.audio.PlayOneShot(SingletonMonoBehaviour<PuzzleController>.Instance.getStars);
		}
    }

	public void UpdateBestRecord(int count)
	{
		// Finds the saved record for the current stage by name and number. If the city or the
		// record is missing, the best stars are left as they are.
		Stage stage = Singleton<StageContainer>.Instance[Singleton<AppDocument>.Instance.city].listStage[Singleton<AppDocument>.Instance.stage];
		RecordInfo pRecordInfo = Singleton<RecordContainer>.Instance.Info;
		Records records = pRecordInfo.GetCityInfo( stage.name );
		if( records == null )
		{
			return;
		}
		
		Record record = records.GetRecordInfoByTagNum( stage.number );
		if( record == null )
		{
			return;
		}
		
		for( int i = 0; i < listStarBest.Length; ++i )
		{
			// Shows the first record.state stars. For example, a state of 2 shows stars 0 and 1.
			listStarBest[i].renderer.enabled = ( record.state <= i ? false : true );
		}
	}

	//힌트를 추가해준다.
	public IEnumerator AddHintsCountProcess( float waitTime, int hints, bool notify )
	{
		// Must be started as a coroutine. It waits waitTime seconds, then adds the hints, saves,
		// and posts OnMsgChangeHint only if notify is true.
		yield return new WaitForSeconds(waitTime);
		
		Singleton<AppDocument>.Instance.config.hint += hints;
		Singleton<RecordContainer>.Instance.Save();
		if( notify )
		{
			NotificationCenter.SendMessage( this.gameObject, "OnMsgChangeHint" );
		}
	}
}

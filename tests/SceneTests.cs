/*
 * Plays the main scene as a player would, through taps, key presses and timed EngineHost runs, and
 * checks the views, HUD, saved files and store flows that follow. Purchases go through UncleBill's
 * paid flag and Platform's alert buttons. A restart is simulated by resetting the engine and
 * forgetting the singletons while the save folder stays.
 */
using System.IO;
using PriveLio;
using PriveLio.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// What a player reaches through the main scene: start-up, city list, stage and puzzle views,
/// HUD, config, the hint popup, purchases and the clear stars.
/// </summary>
public class SceneTests : GameTest
{
	static CityController City { get { return SingletonMonoBehaviour<CityController>.Instance; } }
	static HintPopup Popup { get { return SingletonMonoBehaviour<PuzzleController>.Instance.hintPopup; } }

	// A tap on a city row, through the city list's scroll window, then the views' tweens.
	static void EnterCity(int index)
	{
		TapAt(City.listCityItem[index].transform.position);
		EngineHost.Run(1.5f);
	}

	/// <summary>
	/// Stage pages are reached from the first city, the only one unlocked on a fresh start.
	/// </summary>
	static void OpenPuzzle(int stage)
	{
		EnterCity(0);
		Tap(Ui(u => u.stagePage[stage]).transform);
	}

	[Fact]
	public void StartUpNormalisesRecordsPlaysMusicAndSchedulesTapjoyAndTheLiteBanner()
	{
		StartMainScene();

		Assert.Equal(5, Singleton<RecordContainer>.Instance.Info.list.Count);
		Assert.True(Bundle.lite);
		AudioSource music = SingletonMonoBehaviour<AppController>.Instance.audio;
		Assert.True(music.isPlaying && !music.mute);
		TapjoyHelper tapjoy = AutoActivatorSingleton<TapjoyHelper>.Instance;
		AdBannerHelper banner = AutoActivatorSingleton<AdBannerHelper>.Instance;
		// TapjoyHelper asks to connect within 0.1 s. The banner is still hidden at 6.6 s and shown
		// by 7.1 s.
		EngineHost.Run(0.1f);
		Assert.True(tapjoy.connectRequested);
		EngineHost.Run(6.5f);
		Assert.False(banner.bannerShown);
		EngineHost.Run(0.5f);
		Assert.True(banner.bannerShown);

		// Pausing the engine clears the document's focus flag, and resuming sets it again.
		EngineHost.Pause(true);
		Assert.False(Doc.focus);
		EngineHost.Pause(false);
		Assert.True(Doc.focus);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void CityListShowsFiveCitiesWithStarsAndOnlyTheFirstUnlocked()
	{
		StartMainScene();

		Assert.Equal(5, City.listCityItem.Count);
		Assert.Equal("05.CityItem", City.listCityItem[4].name);
		CityItem alps = City.listCityItem[0], seoul = City.listCityItem[1];
		int stages = Singleton<StageContainer>.Instance[0].listStage.Count;
		// Alps' text counts collected stars over three per stage, so it reads 0 over the full
		// count with no records yet.
		Assert.Equal("0 / " + stages * 3, alps._text.text);
		Assert.Equal("stage_btn_alps_02", alps._button.spriteName);
		Assert.Equal("stage_title_alps_02", alps._stageName.spriteName);
		Assert.True(alps._text.gameObject.active);
		// The locked Seoul shows its _01 button, a lock sprite and no star text.
		Assert.Equal("stage_btn_seoul_01", seoul._button.spriteName);
		Assert.Equal("stage_lock", seoul.transform.FindChild("stage").GetComponent<tk2dSprite>().spriteName);
		Assert.False(seoul._text.gameObject.active);
	}

	[Fact]
	public void TapOnAnUnlockedCityOpensItsStageViewAndALockedOneDoesNothing()
	{
		StartMainScene();
		// Seoul is locked at first, so the tap leaves the city view in place.
		EnterCity(1);
		Assert.Equal(Vector3.one, City.container.transform.localScale);

		Singleton<RecordContainer>.Instance.Info.list[1].locked = false;
		// Unlocking the record and calling Load refreshes the rows, so the next tap enters Seoul.
		City.Load();
		EnterCity(1);

		Assert.Equal(1, Doc.city);
		Assert.Equal("stage_title_seoul_02", Ui(u => u.textCity).spriteName);
		Assert.Same(SingletonMonoBehaviour<StageController>.Instance.gameObject, City.btnPrev.targetObject);
		Assert.Equal(Vector3.one, SingletonMonoBehaviour<StageController>.Instance.container.transform.localScale);
		Assert.True(Shown(Ui(u => u.btnViewStagePrev)));
		Assert.False(City.gameObject.active);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void BackKeyOnTheCityViewAsksToQuitAndIsIgnoredOnTheStageView()
	{
		StartMainScene();
		// Escape on the city view raises a quit alert. The false button dismisses it without
		// quitting, and the true one requests quit.
		EngineHost.Key(KeyCode.Escape);
		Assert.NotNull(Platform.alert);
		Platform.PressAlertButton(false);
		Assert.False(EngineHost.quitRequested);
		EngineHost.Key(KeyCode.Escape);
		Platform.PressAlertButton(true);
		Assert.True(EngineHost.quitRequested);

		EnterCity(0);
		EngineHost.Key(KeyCode.Escape);
		// On the stage view, Escape raises no alert.
		Assert.Null(Platform.alert);
	}

	[Fact]
	public void StageViewBackButtonReturnsToTheCitiesAndAPageOpensItsPuzzle()
	{
		StartMainScene();
		EnterCity(0);
		// Back from the stage view, after 1 s the city view is active at full scale while the
		// stage container shrinks to zero.
		Tap(City.btnPrev);
		EngineHost.Run(1f);
		Assert.True(City.gameObject.active);
		Assert.Equal(Vector3.one, City.container.transform.localScale);
		Assert.Equal(Vector3.zero, SingletonMonoBehaviour<StageController>.Instance.container.transform.localScale);

		OpenPuzzle(2);
		Assert.Equal(2, Doc.stage);
		Assert.True(SingletonMonoBehaviour<PuzzleController>.Instance.active);
		Assert.False(SingletonMonoBehaviour<StageController>.Instance.active);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void HudShowsStageAndMovesAndBlocksNavigationForASecondEnteringThePuzzle()
	{
		StartMainScene();
		OpenPuzzle(1);
		Stage stage = Singleton<StageContainer>.Instance[0].listStage[1];
		Assert.Equal(stage.number.ToString(), Ui(u => u.textStage).text);
		// With no moves, the lite counter shows the stage's hint count plus 2, and one move lowers
		// it by one.
		Assert.Equal("x" + (stage.listHint.Count + 2), Ui(u => u.textCountLite).text);
		// Back navigation stays disabled for the first second after entering the puzzle.
		Assert.False(Ui(u => u.btnViewPuzzlePrev).enabled);
		EngineHost.Run(1f);
		Assert.True(Ui(u => u.btnViewPuzzlePrev).enabled);
		Assert.True(Shown(Ui(u => u.btnHint)) && Shown(Ui(u => u.textStage)));
		// Undo stays moved out until a move is counted and OnMsgChangeCount is sent.
		Assert.False(Shown(Ui(u => u.btnUndoPrev)));

		Doc.moveCount = 1;
		NotificationCenter.SendMessage(null, "OnMsgChangeCount");
		EngineHost.Run(1f);
		Assert.True(Shown(Ui(u => u.btnUndoPrev)));
		Assert.Equal("x" + (stage.listHint.Count + 1), Ui(u => u.textCountLite).text);

		Tap(Ui(u => u.btnViewPuzzlePrev));
		EngineHost.Run(1f);
		Assert.False(SingletonMonoBehaviour<PuzzleController>.Instance.active);
		Assert.True(Shown(Ui(u => u.btnViewStagePrev)));
	}

	[Fact]
	public void ConfigTogglesAreShownSavedAndComeBackOnTheNextStart()
	{
		StartMainScene();
		// A config tap slides its buttons in over 1 s, and a second tap slides them out.
		Tap(Ui(u => u.btnConfig));
		EngineHost.Run(1f);
		Assert.True(Shown(Ui(u => u.btnConfigSfx)));
		Tap(Ui(u => u.btnConfig));
		EngineHost.Run(1f);
		Assert.False(Shown(Ui(u => u.btnConfigSfx)));

		// One tap per toggle: music mutes, the city rows' audio mutes with effects, and each
		// sprite switches to its off frame.
		Tap(Ui(u => u.btnConfigBgm));
		Tap(Ui(u => u.btnConfigSfx));
		Tap(Ui(u => u.btnConfigTip));
		Assert.True(SingletonMonoBehaviour<AppController>.Instance.audio.mute);
		Assert.True(City.listCityItem[0].audio.mute);
		Assert.Equal("play_btn_sfx_off", Ui(u => u.btnConfigSfx).spriteName);

		// After the simulated restart, the toggles come back from the saved config, and the hint
		// button's audio is muted as well.
		EngineHost.Reset();
		ForgetSingletons();
		StartMainScene();
		Assert.Equal("play_btn_bgm_off", Ui(u => u.btnConfigBgm).spriteName);
		Assert.Equal("play_btn_tip_off", Ui(u => u.btnConfigTip).spriteName);
		Assert.True(SingletonMonoBehaviour<AppController>.Instance.audio.mute);
		Assert.True(Ui(u => u.btnHint).audio.mute);
	}

	[Fact]
	public void HintPopupUsesAndDeletesTheStageHintAndCloses()
	{
		StartMainScene();
		OpenPuzzle(0);
		Tap(Ui(u => u.btnHint));
		Assert.Equal(Vector3.one, Popup.transform.localScale);
		// A fresh config holds 3 hints. Using one marks the stage record, leaves 2, hides the use
		// button and writes records.xml.
		Assert.Equal("x 3", Popup.textHint.text);
		Record record = Singleton<RecordContainer>.Instance.Info.list[0].records[0];

		Tap(Popup.btnUseHint);
		Assert.True(record.hint);
		Assert.Equal(2, Doc.config.hint);
		Assert.False(Popup.btnUseHint.gameObject.active);
		Assert.Contains("<hint>true</hint>", File.ReadAllText(Path.Combine(saveFolder, "records.xml")));

		Tap(Popup.btnDeleteHint);
		Assert.False(record.hint);
		// With no hints left, using one changes neither the record nor the count.
		Doc.config.hint = 0;
		Tap(Popup.btnUseHint);
		Assert.False(record.hint);
		Assert.Equal(0, Doc.config.hint);

		Tap(Popup.transform.FindChild("btnClose"));
		Assert.Equal(Vector3.zero, Popup.transform.localScale);
	}

	[Fact]
	public void HintPackGrantsHintsOnlyWhenPaid()
	{
		StartMainScene();
		OpenPuzzle(0);
		Tap(Ui(u => u.btnHint));
		Tap(Popup.btnBuy5Hint);
		// Unpaid, the confirmed purchase leaves the 3 starting hints.
		Platform.PressAlertButton(true);
		EngineHost.Run(0.5f);
		Assert.Equal(3, Doc.config.hint);

		UncleBill.SetPaidForTest("com.privelio.breaktheice.hintspack.15");
		Tap(Popup.btnBuy15Hint);
		Platform.PressAlertButton(true);
		EngineHost.Run(0.5f);
		// Paid, the 15-hint pack gives 3 + 15 = 18, closes the popup and writes config.xml.
		Assert.Equal(18, Doc.config.hint);
		Assert.Equal("x 18", Popup.textHint.text);
		Assert.Equal(Vector3.zero, Popup.transform.localScale);
		Assert.Contains("<hint>18</hint>", File.ReadAllText(Path.Combine(saveFolder, "config.xml")));
	}

	[Fact]
	public void ReviewRewardIsGrantedOnce()
	{
		StartMainScene();
		OpenPuzzle(0);
		Tap(Ui(u => u.btnHint));
		Tap(Popup.btnAskForReviewGet);
		EngineHost.Run(1.5f);
		// The review reward adds 5 hints, from 3 to 8, and sets the review flag. A later popup
		// shows the waiting button, and another tap on the get button leaves 8.
		Assert.Equal(8, Doc.config.hint);
		Assert.True(Doc.config.review);

		Tap(Ui(u => u.btnHint));
		Assert.True(Popup.btnAskForReviewWait.gameObject.active);
		Assert.False(Popup.btnAskForReviewGet.gameObject.active);
		Tap(Popup.btnAskForReviewGet);
		EngineHost.Run(1.5f);
		Assert.Equal(8, Doc.config.hint);
	}

	[Fact]
	public void RemoveAdsEndsTheLiteBuildOnlyWhenPaidAndRestoreDoesTheSame()
	{
		StartMainScene();
		// Eight seconds let the lite banner show first. Unpaid, neither the purchase nor the
		// restore ends lite.
		EngineHost.Run(8f);
		Tap(Ui(u => u.btnInAppAD));
		Platform.PressAlertButton(true);
		Tap(Ui(u => u.btnRestore));
		Assert.True(Bundle.lite);
		Assert.True(AutoActivatorSingleton<AdBannerHelper>.Instance.bannerShown);

		// With the remove-ads product paid, buying ends lite, hides the banner and both store
		// buttons, and leaves 8 hints.
		UncleBill.SetPaidForTest("YOUR_REMOVE_AD_PRODUCT_ID");
		Tap(Ui(u => u.btnInAppAD));
		Platform.PressAlertButton(true);
		EngineHost.Run(1f);
		Assert.False(Bundle.lite);
		Assert.False(AutoActivatorSingleton<AdBannerHelper>.Instance.bannerShown);
		Assert.False(Shown(Ui(u => u.btnInAppAD)) || Shown(Ui(u => u.btnRestore)));
		Assert.Equal(8, Doc.config.hint);
		// Bundle.Load reads back the saved non-lite state.
		Bundle.Load();
		Assert.False(Bundle.lite);

		// A restore on a new install ends lite the same way.
		Directory.Delete(saveFolder, true);
		EngineHost.Reset();
		ForgetSingletons();
		UncleBill.SetPaidForTest("YOUR_REMOVE_AD_PRODUCT_ID");
		StartMainScene();
		// On the fresh install, restore alone ends lite and also leaves 8 hints.
		Tap(Ui(u => u.btnRestore));
		Assert.False(Bundle.lite);
		Assert.Equal(8, Doc.config.hint);
	}

	[Fact]
	public void ClearStarsFlyInWithSoundAndParticleAndBestRecordShowsTheBestStars()
	{
		StartMainScene();
		// Two stars of achievement light the first two clear stars. After 2 s, two particle
		// emitters exist and two one-shot sounds have played.
		SingletonMonoBehaviour<UIController>.Instance.ChangeAchievement(2);
		GameObject[] stars = Ui(u => u.listStarClear);
		Assert.True(stars[0].active && stars[1].active && !stars[2].active);
		EngineHost.Run(2f);
		Assert.Equal(2, Object.FindObjectsOfType<ParticleEmitter>().Length);
		Assert.True(Object.FindObjectOfType<ParticleEmitter>().emit);
		Assert.Equal(2, SingletonMonoBehaviour<PuzzleController>.Instance.audio.oneShots);

		// A best record of state 2 enables only the first two best-star renderers.
		Singleton<RecordContainer>.Instance.Info.list[0].records[0].state = 2;
		SingletonMonoBehaviour<UIController>.Instance.UpdateBestRecord(0);
		GameObject[] best = Ui(u => u.listStarBest);
		Assert.True(best[0].renderer.enabled && best[1].renderer.enabled && !best[2].renderer.enabled);
	}
}

/*
 * Build creates seven inactive roots with Root, hangs their children on them with Child, and
 * layers components through helpers in which Button builds on Control and Control on Child. Later
 * sections reuse objects from earlier ones: CityController's back button is the HUD's
 * btnViewStagePrev, and UIController's stage pages sit under the stage view's scroll window.
 * Buttons whose target root is built later start with a null target and are pointed at it once
 * that root exists.
 */
using UnityEngine;

/// <summary>
/// Builds the main scene's objects in code, as Unity does from the scene file: every root is built
/// inactive with its fields set, then activated, so Awake sees the fields as Unity would.
/// </summary>
public static class MainScene
{
	public static void Build()
	{
		GameObject cameraObject = Root("Main Camera");
		cameraObject.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(cameraObject).orthographicSize = 160;

		GameObject app = Root("AppController");
		Add<AudioSource>(app);
		Add<AppController>(app);

		// The backdrops of the city being left and the city entered.
		GameObject backdrops = Root("Backdrops");
		GameObject mainBack = Child("mainBack", backdrops, Vector3.zero);
		GameObject mainBack2 = Child("mainBack2", backdrops, Vector3.zero);
		Add<tk2dChildFadeInOut>(mainBack);
		Add<tk2dChildFadeInOut>(mainBack2);

		// The HUD.
		GameObject ui = Root("UIController");
		UIController uic = Add<UIController>(ui);
		uic.listCamera = new Camera[] { cameraObject.GetComponent<Camera>() };
		uic.textCity = Add<tk2dSprite>(Control("textCity", ui, new Vector3(0, 140, 0)));
		uic.textStage = Add<tk2dTextMesh>(Control("textStage", ui, new Vector3(-120, 140, 0)));
		uic.textCountLite = Add<tk2dTextMesh>(Control("textCountLite", ui, new Vector3(120, 140, 0)));
		uic.textPageStageLite = Control("textPageStageLite", ui, new Vector3(0, -140, 0));
		uic.plane = Child("plane", ui, Vector3.zero);
		// Switched off on its own, so activating the ui root at the end leaves it hidden.
		uic.plane.active = false;
		uic.btnStagePrev = Button("btnStagePrev", ui, new Vector3(-60, -140, 0), null, "");
		uic.btnStageRestart = Button("btnStageRestart", ui, new Vector3(0, -140, 0), null, "");
		uic.btnStageNext = Button("btnStageNext", ui, new Vector3(60, -140, 0), null, "");
		// Left without a target: it is also cc.btnPrev, whose target is set to the city root
		// below, and StageController.OnBtnViewPrev sets it back to the city.
		uic.btnViewStagePrev = Button("btnViewStagePrev", ui, new Vector3(-210, 140, 0), null, "OnBtnViewPrev");
		// Its target and btnHint's are set to the puzzle root near the end, once that root exists.
		uic.btnViewPuzzlePrev = Button("btnViewPuzzlePrev", ui, new Vector3(-210, 100, 0), null, "OnBtnViewPuzzlePrev");
		uic.btnUndoPrev = Button("btnUndoPrev", ui, new Vector3(-210, 60, 0), null, "");
		uic.btnHint = Button("btnHint", ui, new Vector3(210, 100, 0), null, "OnBtnHint");
		uic.btnConfig = Button("btnConfig", ui, new Vector3(210, -140, 0), ui, "OnBtnConfig");
		uic.btnConfigBgm = Button("btnConfigBgm", ui, new Vector3(210, -100, 0), ui, "OnBtnConfigBgm");
		uic.btnConfigSfx = Button("btnConfigSfx", ui, new Vector3(210, -60, 0), ui, "OnBtnConfigSfx");
		uic.btnConfigTip = Button("btnConfigTip", ui, new Vector3(210, -20, 0), ui, "OnBtnConfigTip");
		uic.btnInAppAD = Button("btnInAppAD", ui, new Vector3(210, 140, 0), ui, "OnBtnInAppAD");
		uic.btnRestore = Button("btnRestore", ui, new Vector3(170, 140, 0), ui, "OnBtnRestore");
		uic.listStarClear = new GameObject[3];
		uic.listStarBest = new GameObject[3];
		for (int i = 0; i < 3; ++i)
		{
			uic.listStarClear[i] = Child("starClear" + i, ui, new Vector3(-40 + 40 * i, 40, 0));
			Add<tk2dSprite>(uic.listStarClear[i]);
			Add<tk2dChildFadeInOut>(uic.listStarClear[i]);
			uic.listStarBest[i] = Child("starBest" + i, ui, new Vector3(-40 + 40 * i, 0, 0));
			Add<MeshRenderer>(uic.listStarBest[i]);
		}
		uic.particleStar = EngineHost.Prefab("particleStar");
		Add<ParticleEmitter>(uic.particleStar);

		// The city list.
		GameObject city = Root("CityController");
		CityController cc = Add<CityController>(city);
		cc.container = Child("container", city, Vector3.zero);
		Add<tk2dChildFadeInOut>(cc.container);
		// The scroll window sends OnMsgScrollEnd to the city root, and ScrollWindow.Awake takes
		// the zero local position given here as the place its pages are counted from.
		cc.scrollWindow = Add<ScrollWindow>(Child("scrollWindow", cc.container, Vector3.zero));
		cc.scrollWindow.controller = city;
		cc.scrollWindow.vertical = true;
		// A page is 160 × 0.31 = 49.6 world units along the vertical axis.
		cc.scrollWindow.pageSize = 160 * 0.31f;
		cc.btnPrev = uic.btnViewStagePrev;
		cc.btnPrev.targetObject = city;
		cc.mainBack = mainBack;
		cc.mainBack2 = mainBack2;
		cc.listBack = new tk2dSprite[] { Add<tk2dSprite>(Child("top", mainBack, Vector3.zero)), Add<tk2dSprite>(Child("bottom", mainBack, Vector3.zero)) };
		cc.listBack2 = new tk2dSprite[] { Add<tk2dSprite>(Child("top", mainBack2, Vector3.zero)), Add<tk2dSprite>(Child("bottom", mainBack2, Vector3.zero)) };
		GameObject item = EngineHost.Prefab("CityItem");
		Add<tk2dSprite>(item);
		// The row template's collider is 300 by 45, a whole row, against 36 by 36 for a button;
		// the item is built in full before cc.reference.cityItem takes it.
		Add<tk2dButton>(item).GetComponent<BoxCollider>().size = new Vector3(300, 45, 1);
		Add<AudioSource>(item);
		Add<ConfigNotifyObserver>(item);
		Add<CityItem>(item)._stageName = Add<tk2dSprite>(Child("title", item, new Vector3(-60, 0, 0)));
		GameObject stage = Child("stage", item, new Vector3(100, 0, 0));
		Add<tk2dSprite>(stage);
		Add<tk2dTextMesh>(Child("text", stage, Vector3.zero));
		cc.reference.cityItem = item;

		// The stage view, shown by scale.
		GameObject stages = Root("StageController");
		StageController sc = Add<StageController>(stages);
		sc.container = Child("container", stages, Vector3.zero);
		// Scaled to zero, the stage view is hidden and its scroll window ignores the pointer,
		// since ScrollWindow.Update returns while its lossy scale is zero.
		sc.container.transform.localScale = Vector3.zero;
		Add<tk2dChildFadeInOut>(sc.container);
		sc.scrollWindow = Add<ScrollWindow>(Child("scrollWindow", sc.container, Vector3.zero));
		sc.scrollWindow.controller = stages;
		// pageSize matches the 120-unit spacing of the pages below, at x 0, 120, ..., 480;
		// bringing page i to the origin moves the window by -120·i, so GetScrollIndex gives -i.
		sc.scrollWindow.pageSize = 120;
		// StageController.OnBtnStage turns a tapped page into a stage index by its place in this
		// array, so the pages must be stored in order.
		uic.stagePage = new GameObject[5];
		for (int i = 0; i < uic.stagePage.Length; ++i)
		{
			tk2dButton page = Button("stagePage" + i, sc.scrollWindow.gameObject, new Vector3(120 * i, 0, 0), stages, "OnBtnStage");
			page.GetComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			uic.stagePage[i] = page.gameObject;
		}

		// The puzzle view, with its board and the hint popup, shown by scale.
		GameObject puzzle = Root("PuzzleController");
		Add<AudioSource>(puzzle);
		Add<ConfigNotifyObserver>(puzzle);
		PuzzleController pc = Add<PuzzleController>(puzzle);
		pc.getStars = new AudioClip();
		pc.board = Child("board", puzzle, Vector3.zero);
		// Six block sprites at x -60, -36, -12, 12, 36 and 60; GetBlockCount counts the sprites
		// under board.
		for (int i = 0; i < 6; ++i)
			Add<tk2dSprite>(Child("block" + i, pc.board, new Vector3(-60 + 24 * i, -40, 0)));
		GameObject popup = Child("HintPopup", puzzle, Vector3.zero);
		// The popup starts scaled to zero; OnBtnHint scales it to one and OnBtnHintPopupClose back
		// to zero.
		popup.transform.localScale = Vector3.zero;
		HintPopup hp = Add<HintPopup>(popup);
		hp.btnBuy5Hint = Button("btnBuy5Hint", popup, new Vector3(-60, -40, 0), popup, "OnBtnBuy5Hint");
		hp.btnBuy15Hint = Button("btnBuy15Hint", popup, new Vector3(60, -40, 0), popup, "OnBtnBuy15Hint");
		hp.btnUseHint = Button("btnUseHint", popup, new Vector3(0, 0, 0), popup, "OnBtnUseHint");
		hp.btnDeleteHint = Button("btnDeleteHint", popup, new Vector3(0, 0, 0), popup, "OnBtnDeleteHint");
		hp.btnAskForReviewGet = Button("btnAskForReviewGet", popup, new Vector3(0, -80, 0), popup, "OnBtnAskForReview");
		hp.btnAskForReviewWait = Button("btnAskForReviewWait", popup, new Vector3(0, -80, 0), null, "");
		Button("btnClose", popup, new Vector3(100, 60, 0), popup, "Close");
		hp.textHint = Add<tk2dTextMesh>(Child("textHint", popup, new Vector3(0, 40, 0)));
		pc.hintPopup = hp;
		uic.btnViewPuzzlePrev.targetObject = puzzle;
		uic.btnHint.targetObject = puzzle;

		// Awake runs root by root in this order; the puzzle root is activated too, so
		// PuzzleController registers itself before its Start hides it.
		foreach (GameObject root in new GameObject[] { cameraObject, app, backdrops, ui, city, stages, puzzle })
			root.SetActive(true);
	}

	/// <summary>
	/// Components added to a root made here wait for Awake until the closing loop activates it.
	/// </summary>
	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		return go;
	}

	/// <summary>
	/// The parent is set first, so the local position that follows is relative to it.
	/// </summary>
	static GameObject Child(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	// A HUD control: it slides in and out.
	static GameObject Control(string name, GameObject parent, Vector3 localPosition)
	{
		// SimpleAnimation.Awake takes the local position set here as the control's resting place;
		// offset stays zero.
		GameObject go = Child(name, parent, localPosition);
		Add<SimpleAnimation>(go);
		return go;
	}

	// A button sounds through its own source, which the sound-effect setting mutes.
	static tk2dButton Button(string name, GameObject parent, Vector3 localPosition, GameObject target, string message)
	{
		GameObject go = Control(name, parent, localPosition);
		Add<tk2dSprite>(go);
		Add<AudioSource>(go);
		Add<ConfigNotifyObserver>(go);
		tk2dButton button = Add<tk2dButton>(go);
		button.GetComponent<BoxCollider>().size = new Vector3(36, 36, 1);
		button.buttonDownSound = new AudioClip();
		button.targetObject = target;
		button.messageName = message;
		return button;
	}
}

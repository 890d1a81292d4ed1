/*
 * Shows server-supplied HTML popups and banners through PowerUI and routes clicks inside that HTML
 * back to static methods here. OpenURL and NoParamOpenURL start the UI and start a coroutine that
 * downloads the page, puts it into the document body and hands it to SetUI. SetUI decides from a
 * stored "not seen again" date whether to show it, wires tab and list handlers, blocks the scene
 * and popup cameras and logs an impression. While isClear is false, Update and OnGUI keep the UI
 * running; OnClose and UiClose hide and reset it, unblock the cameras and clear UIType. Elements
 * name their handler in a "method" attribute, which Run resolves by reflection and limits to this
 * class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PowerUI;
using Nitro;
using PriveLio;
using PriveLio.Context;

#region CLASS
/// <summary>
/// Static methods start their coroutines on the singleton Instance, so an instance must exist
/// before OpenURL, requestLog or the scroll and log helpers are called.
/// </summary>
public class PoweruiManager : SingletonMonoBehaviour<PoweruiManager>
{
    #region PUBLIC_VARIABLE

    public TextAsset HtmlFile;

    #endregion // PUBLIC_VARIABLE

    #region PRIVATIE_VARIABLES

    /// <summary>
    /// Drag origins in content coordinates: the pointer position plus the scroll offset at press
    /// time, so that subtracting the current pointer position gives the new scroll offset directly.
    /// </summary>
    private static int StartX;
    private static int StartY;
    /// <summary>
    /// The element being dragged, set by StartScroll or StartScrollX; ScrollNow and ScrollNowX read
    /// it and need one of those to have run first.
    /// </summary>
    private static Element Scrolling;
    /// <summary>
    /// Read from the popup_name element in SetUI and used as the prefix of the not-seen-again
    /// preference key; it keeps its old value if a new page has no such element.
    /// </summary>
    private static string popupName;

    /// <summary>
    /// Element pressed on mouse-down; OnMouseClick_UpEvent runs an action only when the release
    /// lands on this same element.
    /// </summary>
    private static Element OnclickElement;
    private static int OnclickX;
    private static int OnclickY;

    /// <summary>
    /// When true, Update and OnGUI stop driving the UI; set on close or when a popup is suppressed,
    /// cleared at the end of SetUI.
    /// </summary>
    private static bool isClear = false;

    public static bool isDisplayed = false;

    #endregion // PRIVATE_VARIABLES

    #region SUBSCRIBER

    static System.Action<List<string>> callback;
    static Dictionary<string, int> couponDic;

    #endregion // SUBSCRIBER

    #region POWERUI

    /// <summary>
    /// Base endpoints. OpenURL appends "?data=" and the encoded device fields to the popup
    /// endpoints, while the two log endpoints already end in "data=" and have the encoded fields
    /// appended directly.
    /// </summary>
    public static string bannerURL = "https://support.promohub.example/support/cross_promotion/cross_promotion_h.php";
    public static string interstitialURL = "https://support.promohub.example/support/cross_promotion/cross_promotion.php";
    public static string noticeURL = "https://support.promohub.example/support/notice/notice.php";
    public static string qnaURL = "https://support.promohub.example/support/qna/qna.php";
    public static string couponURL = "https://support.promohub.example/support/coupon/coupon.php";
    public static string leaderboardURL = "https://support.promohub.example/support/leaderboard/leaderboard.php";
    public static string clickLogURL = "https://log.promohub.example/log/click.xlg?data=";
    public static string imprkLogURL = "https://log.promohub.example/log/impr.xlg?data=";
	
	/// <summary>
	/// Kind of UI currently opened; passed to PowerUIComplete and UIClose receivers and reset to
	/// empty whenever the UI is closed or suppressed.
	/// </summary>
	public static string UIType = string.Empty;

    private void OnEnable()
    {
        UI.Start();
    }

    /// <summary>
    /// For "banner", the bundled horizontal layout is shown at once while the request is pending,
    /// and the downloaded page replaces it on success. Any other type shows nothing until the
    /// download finishes.
    /// </summary>
    public static void OpenURL(string url, string type, bool showDialog = false)
    {
        if (!UI.Started)
        {
            UI.Start();
        }

		UIType = type;

        TextAsset htmlFile = null;

        if (type == "banner")
        {
            htmlFile = Resources.Load("crossPromotionHorizontal") as TextAsset;
        }

        if (htmlFile != null)
        {
            SingletonMonoBehaviour<PoweruiManager>.Instance.StartCoroutine(setHTML(htmlFile.text, type));
        }

        // Nine device and app fields are sent, encoded into one data parameter; the url passed in
        // must not already carry a query string, because "?data=" is appended to it.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("publickey", string.Format("{0}", BMPlatform.appID));
        dict.Add("uuid", string.Format("{0}", SystemInfo.deviceUniqueIdentifier));
        dict.Add("version", string.Format("{0}", NativeInterface.GetBundleVersion()));
        dict.Add("width", string.Format("{0}", Screen.width));
        dict.Add("height", string.Format("{0}", Screen.height));
        dict.Add("resolution_width", string.Format("{0}", Screen.currentResolution.width));
        dict.Add("resolution_height", string.Format("{0}", Screen.currentResolution.height));
        dict.Add("store", string.Format("{0}", BMPlatform.storeType.ToString()));
        dict.Add("locale", string.Format("{0}", GetApplicationSystemLanguage().ToString()));
        url = url + "?data=" + WWWPriveLio.GetParametar(dict);
        Debug.Log(url);

        SingletonMonoBehaviour<PoweruiManager>.Instance.StartCoroutine(WaitForRequest(url, type, showDialog));
    }

    /// <summary>
    /// Asks the Android default locale for its language name written in US English, such as
    /// "Korean" or "French", and parses it as a SystemLanguage name. A name with no matching enum
    /// member falls into the catch and gives Unknown. This depends on the Android Java bridge.
    /// </summary>
    static SystemLanguage GetApplicationSystemLanguage()
    {
        AndroidJavaClass cls_locale = new AndroidJavaClass("java/util/Locale");
        AndroidJavaObject obj_locale = cls_locale.CallStatic<AndroidJavaObject>("getDefault");
        AndroidJavaObject obj_locale_us = cls_locale.GetStatic<AndroidJavaObject>("US");
        string str_language = obj_locale.Call<string>("getDisplayLanguage", obj_locale_us);

        SystemLanguage sys_language;
        try
        {
            sys_language = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), str_language);
        }
        catch
        {
            sys_language = SystemLanguage.Unknown;
        }

        return sys_language;
    }

	/// <summary>
	/// Same as OpenURL, but the url is requested exactly as given, with no device fields appended.
	/// </summary>
	public static void NoParamOpenURL(string url, string type, bool showDialog = false)
	{
		if (!UI.Started)
		{
			UI.Start();
		}
		
		UIType = type;
		
		TextAsset htmlFile = null;

		if (type == "banner")
		{
			htmlFile = Resources.Load("crossPromotionHorizontal") as TextAsset;
		}
		
		if (htmlFile != null)
		{
			SingletonMonoBehaviour<PoweruiManager>.Instance.StartCoroutine(setHTML(htmlFile.text, type));
		}
        
        Debug.Log(url);

		SingletonMonoBehaviour<PoweruiManager>.Instance.StartCoroutine(WaitForRequest(url, type, showDialog));
	}

    /// <summary>
    /// Everything before the yield runs as soon as StartCoroutine is called, so the body is
    /// replaced and SetUI runs synchronously; the wait only delays the end of the coroutine.
    /// </summary>
    static IEnumerator setHTML(string htmlFileText, string type)
    {
        UI.document.body.innerHTML = htmlFileText;
        SetUI(type);
        yield return new WaitForSeconds(0.1f);
    }

	private void OnDisable()
	{
		UI.Destroy();
	}

	private void Update()
	{
        // RequireLayout is requested every frame while the UI is active, so the page is laid out
        // again on every frame it is shown.
        if(isClear == false)
        {
            UI.Update();

            UI.document.body.RequireLayout();
        }
	}

	private void OnGUI()
	{
        if(isClear == false)
        {
            UI.HandleInput();
        }
	}

    #region SETTING UI

    /// <summary>
    /// Success needs both no error and a non-empty body. On failure the body is left unchanged, so
    /// a banner keeps its bundled placeholder.
    /// </summary>
    static IEnumerator WaitForRequest(string url, string type, bool showDialog)
    {
        WWW www = new WWW(url);

        yield return www;

        if ((www.error == null) && (!string.Equals(www.text, string.Empty)))
        {
            UI.Start();
            UI.document.body.innerHTML = www.text;
            SetUI(type);
            requestLog();
        }
        else
        {
            if (showDialog)
            {
                // OnclickOpenPopup-style callers use the default false, so only explicit callers
                // get the network alert.
                Platform.SystemAlert("Network Error", "Please Check your Device.", "ok", null, null);
            }
            
            Debug.Log("Empty OR WWW Error: " + www.error);
        }
		
		// PowerUIComplete is sent with the type whether the request succeeded or failed, so
		// receivers cannot tell the two apart from this message alone.
		if (Scene.CurrentScene() != null)
		{
			Scene.CurrentScene().SendMessage("PowerUIComplete", type, SendMessageOptions.DontRequireReceiver);
		}
		
		if (Scene.CurrentPopup() != null)
		{
			Scene.CurrentPopup().SendMessage("PowerUIComplete", type, SendMessageOptions.DontRequireReceiver);
		}
    }

    static IEnumerator WaitForLogRequest(string logUrl)
    {
        WWW wwwLog = new WWW(logUrl);

        yield return wwwLog;
    }

#region HELP_FUNCTION

    /// <summary>
    /// popupName must be read before IsDisplayPopup, because the preference key it checks is built
    /// from it. A suppressed popup returns early, with no handlers attached and no cameras blocked.
    /// </summary>
    private static void SetUI(string type)
    {
        if (UI.document.getElementById("popup_name") != null)
        {
            popupName = UI.document.getElementById("popup_name")["popup_name"];
        }

        if (!IsDisplayPopup())
        {
            isClear = true;
			isDisplayed = false;
            UI.document.body.ResetAllVariables();
            UI.GUINode.SetActive(false);
			UIType = string.Empty;
            return;
        }

        // Elements marked category="tab" switch tabs on mouse-up, and category="list" elements
        // toggle a list; the handlers attach to the freshly parsed elements of this page.
        List<PowerUI.Element> tabList = UI.document.body.getElementsWithProperty("category", "tab");

        foreach (Element element in tabList) // set ClickCallback
        {
            element.OnMouseUp += new EventHandler(Onclick_tab);
        }
        
        List<PowerUI.Element> listList = UI.document.body.getElementsWithProperty("category", "list");
        
        foreach (Element element in listList) // set ClickCallback
        {
            element.OnMouseUp += new EventHandler(Onclick_list);
        }

        // Banners use BlockBanner and every other type uses the full Block, applied to each of the
        // scene and popup cameras that currently exist.
        if (Scene.CurrentScene() != null)
		{
			if (type == "banner")
			{
				Scene.BlockBanner(Scene.SceneCamera);
			}
			else
			{
            	Scene.Block(Scene.SceneCamera);
			}
        }
        
        if (Scene.CurrentPopup() != null)
		{
			if (type == "banner")
			{
				Scene.BlockBanner(Scene.PopupCamera);
			}
			else
			{
            	Scene.Block(Scene.PopupCamera);
			}
        }

        UI.GUINode.SetActive(true);
        UI.document.body.RequireLayout();

        // Clearing isClear here resumes Update and OnGUI for the newly shown page.
        isClear = false;

        UI.document.body.focused = true;
        isDisplayed = true;
    }

    /// <summary>
    /// Impression log with app key, device id and store; the request result is not read.
    /// </summary>
    public static void requestLog()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("publickey", string.Format("{0}", BMPlatform.appID));
        dict.Add("uuid", string.Format("{0}", SystemInfo.deviceUniqueIdentifier));
        dict.Add("store", string.Format("{0}", BMPlatform.storeType.ToString()));

        string logUrl = imprkLogURL + WWWPriveLio.GetParametar(dict);
        Debug.Log(logUrl);

        SingletonMonoBehaviour<PoweruiManager>.Instance.StartCoroutine(WaitForLogRequest(logUrl));
    }

    /// <summary>
    /// Click log for an opened link. The URL actually requested is the plain query string assembled
    /// on the second assignment, with the market URL escaped.
    /// </summary>
    public static void requestLog(string openUrl)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("publickey", string.Format("{0}", BMPlatform.appID));
        dict.Add("uuid", string.Format("{0}", SystemInfo.deviceUniqueIdentifier));
        dict.Add("store", string.Format("{0}", BMPlatform.storeType.ToString()));
        dict.Add("market_url", string.Format("{0}", openUrl));

        string logUrl = clickLogURL + WWWPriveLio.GetParametar(dict);
        logUrl = "https://log.promohub.example/log/click.xlg?publickey=" + BMPlatform.appID + "&uuid=" + SystemInfo.deviceUniqueIdentifier + "&store=" + BMPlatform.storeType.ToString() + "&market_url=" + WWW.EscapeURL(openUrl);
        Debug.Log(logUrl);

        SingletonMonoBehaviour<PoweruiManager>.Instance.StartCoroutine(WaitForLogRequest(logUrl));
    }
#endregion // HELP_FUNCTION

    #endregion

    #endregion // POWERUI

    #region EVENT_FUNCTIONS
#region POPUP_CONTROLL

    #region TAB_CONTROLL

    /// <summary>
    /// The clicked element's "tab" attribute names the tab to show, and the tabcnt element gives
    /// the count N of tabs, whose ids are tab1 through tabN. For example, with tabcnt 3 and a click
    /// naming tab2, tab2 is set to block and tab1 and tab3 are hidden if they were showing.
    /// </summary>
    public static void Onclick_tab(UIEvent mouseEvent)
    {
        string tabName = mouseEvent.target["tab"];

        int tabcnt = int.Parse(UI.document.getElementById("tabcnt")["tabcnt"]);

        Element tabElement = UI.document.getElementById(tabName);

        for (int i = 1; i < tabcnt + 1; i++)
        {
            string elementName = "tab" + i;

            if (elementName == tabName)
            {
                tabElement.style.display = "block";
                tabElement.RequireLayout();
            }
            else
            {
                if (UI.document.getElementById(elementName).style.display == "block")
                {
                    UI.document.getElementById(elementName).style.display = "none";
                    UI.document.getElementById(elementName).RequireLayout();
                }
            }
        }
    }

    #endregion

    #region LIST_CONTROLL

    /// <summary>
    /// Toggles the list named by the target's "list" attribute; any display value other than
    /// "none", empty included, switches it to none.
    /// </summary>
    public static void Onclick_list(UIEvent mouseEvent)
    {
        string listName = mouseEvent.target["list"];

        Element list = UI.document.getElementById(listName);

        if (list.style.display == "none")
        {
            list.style.display = "block";
        }
        else
        {
            list.style.display = "none";
        }

        list.RequireLayout();
    }
    #endregion

#region SCROLL_CONTROLL

    /// <summary>
    /// Left button only. Example: a press at clientY 200 on an element with scrollTop 50 gives
    /// StartY 250; dragging to clientY 180 then gives v = 70.
    /// </summary>
    public static void StartScroll(UIEvent mouseEvent)
    {
        if (mouseEvent.button != 0)
        {
            return;
        }

        StartY = mouseEvent.clientY + mouseEvent.target.scrollTop;
        Scrolling = mouseEvent.target;
        Scrolling.Focus();
    }

    public static void ScrollNow(UIEvent mouseEvent)
    {
        // v is clamped to the range 0 to contentHeight minus scrollHeight; when content is shorter
        // than the box the cap is 0 and the element cannot scroll.
        int v = StartY - mouseEvent.clientY;

        int vCap = Scrolling.contentHeight - Scrolling.scrollHeight;
        if (vCap < 0)
        {
            vCap = 0;
        }

        if (v < 0)
        {
            v = 0;
        }
        else if (v > vCap)
        {
            v = vCap;
        }

        Scrolling.scrollTo(0, v);

        // Once the left button is no longer held, the element loses focus and the drag ends.
        if (!Input.GetMouseButton(0))
        {
            // They let go
            Scrolling.Unfocus();
        }
    }

    /// <summary>
    /// Horizontal counterpart of StartScroll, using clientX and scrollLeft; ScrollNowX clamps to
    /// contentWidth minus scrollWidth.
    /// </summary>
    public static void StartScrollX(UIEvent mouseEvent)
    {
        if (mouseEvent.button != 0)
        {
            return;
        }

        StartX = mouseEvent.clientX + mouseEvent.target.scrollLeft;
        Scrolling = mouseEvent.target;
        Scrolling.Focus();
    }

    public static void ScrollNowX(UIEvent mouseEvent)
    {
        int h = StartX - mouseEvent.clientX;

        int hCap = Scrolling.contentWidth - Scrolling.scrollWidth;
        if (hCap < 0)
        {
            hCap = 0;
        }

        if (h < 0)
        {
            h = 0;
        }
        else if (h > hCap)
        {
            h = hCap;
        }

        Scrolling.scrollTo(h, 0);

        if (!Input.GetMouseButton(0))
        {
            // They let go
            Scrolling.Unfocus();
        }
    }

#endregion

#region DILAOG

    /// <summary>
    /// Title, message, button labels and follow-up actions all come from attributes of the clicked
    /// element, and empty labels are passed as null. The chosen button runs positive_method or
    /// negative_method through Run with a null event, so those targets must either accept a null
    /// argument or carry their own parenthesised arguments.
    /// </summary>
    public static void PowerUIAlert(UIEvent mouseEvent)
    {
        string alert_title = mouseEvent.target["alert_title"];
        string alert_msg = mouseEvent.target["alert_msg"];
        string positive_button = null;
        string negative_button = null;

        if (mouseEvent.target["positive_button"] != null && mouseEvent.target["positive_button"] != string.Empty)
        {
            positive_button = mouseEvent.target["positive_button"];
        }

        if (mouseEvent.target["negative_button"] != null && mouseEvent.target["negative_button"] != string.Empty)
        {
            negative_button = mouseEvent.target["negative_button"];
        }

        Platform.SystemAlert(alert_title, alert_msg, positive_button, negative_button, (ok) =>
        {
            if (ok)
            {
                if (mouseEvent.target["positive_method"] != null && mouseEvent.target["positive_method"] != string.Empty)
                {
                    Run(mouseEvent.target["positive_method"], null);
                }
            }
            else
            {
                if (mouseEvent.target["negative_method"] != null && mouseEvent.target["negative_method"] != string.Empty)
                {
                    Run(mouseEvent.target["negative_method"], null);
                }
            }
        });
    }
#endregion

#region POPUP_SETTING(UI CLOSE)

    /// <summary>
    /// Disables the collider on the object named "Blocker" and records today's date under the
    /// popup's key when the not_seen_again element has value "1". UIClose is sent with UIType
    /// before UIType is cleared, so receivers learn which kind closed.
    /// </summary>
    public static void OnClose(UIEvent mouseEvent)
    {
        isClear = true;
		isDisplayed = false;

        GameObject blocker = GameObject.Find("Blocker");

        if (blocker != null)
        {
            BoxCollider box = blocker.GetComponent<BoxCollider>();

            if (box != null)
            {
                box.enabled = false;
            }
        }

		Element notSeenAgain = UI.document.getElementById("not_seen_again");

        if (notSeenAgain != null && notSeenAgain["value"] == "1")
        {
            string todayDate = UI.document.getElementById("date")["date"];
            string prefStr = popupName + "_not_seen_again";

            PlayerPrefs.SetString(prefStr, todayDate);
        }
        
        UI.GUINode.SetActive(false);
        UI.document.body.ResetAllVariables();

        if (Scene.CurrentScene() != null)
        {
            Scene.UnBlock(Scene.SceneCamera);

            Scene.CurrentScene().SendMessage("UIClose", UIType, SendMessageOptions.DontRequireReceiver);
        }
        
		if (Scene.CurrentPopup() != null)
		{
			Scene.UnBlock(Scene.PopupCamera);
			
			Scene.CurrentPopup().SendMessage("UIClose", UIType, SendMessageOptions.DontRequireReceiver);
		}
		
		UIType = string.Empty;
    }

	/// <summary>
	/// Closing path for code rather than clicks; unlike OnClose it leaves the Blocker collider
	/// untouched and sends no UIClose message.
	/// </summary>
	public static void UiClose()
	{
		isClear = true;
		isDisplayed = false;
		
		Element notSeenAgain = UI.document.getElementById("not_seen_again");
		
        if (notSeenAgain != null && notSeenAgain["value"] == "1")
        {
            string todayDate = UI.document.getElementById("date")["date"];
            string prefStr = popupName + "_not_seen_again";

            PlayerPrefs.SetString(prefStr, todayDate);
        }
		
		UI.document.body.ResetAllVariables();
		UI.GUINode.SetActive(false);
		
		if (Scene.CurrentScene() != null)
        {
            Scene.UnBlock(Scene.SceneCamera);
        }
        
		if (Scene.CurrentPopup() != null)
		{
			Scene.UnBlock(Scene.PopupCamera);
		}
		
		UIType = string.Empty;
	}

    /// <summary>
    /// Suppresses a popup only when the page supplies a non-empty date equal to the value saved for
    /// this popupName; a page without a date element is always shown. It shows again once the page
    /// reports a different date.
    /// </summary>
    static bool IsDisplayPopup()
    {
        string todayDate = string.Empty;

        if (UI.document.getElementById("date") != null)
        {
            todayDate = UI.document.getElementById("date")["date"];
        }

        string savedDate = PlayerPrefs.GetString(popupName + "_not_seen_again");

        if (todayDate != string.Empty && savedDate == todayDate)
        {
            return false;
        }

        return true;
    }
    #endregion

#region DEBUG_MODE
    /// <summary>
    /// Empties the three stored not-seen-again values so those popups are shown again.
    /// </summary>
    public static void PrefClear()
    {
        PlayerPrefs.SetString("notice_not_seen_again", string.Empty);
        PlayerPrefs.SetString("notice_list_not_seen_again", string.Empty);
        PlayerPrefs.SetString("qna_not_seen_again", string.Empty);
    }
#endregion

#region ETC_FUNCTION

    /// <summary>
    /// The store type picks the link attribute: open_app for AppleStore, open_goo for GoogleStore,
    /// and open_ama for every other store. The click is logged before the link is opened.
    /// </summary>
    public static void Onclick_openMarket(UIEvent mouseEvent)
    {
        string store = BMPlatform.storeType.ToString();

        string openUrl = string.Empty;

        if (store == "AppleStore")
        {
            openUrl = mouseEvent.target["open_app"];
        }
        else if (store == "GoogleStore")
        {
            openUrl = mouseEvent.target["open_goo"];
        }
        else
        {
            openUrl = mouseEvent.target["open_ama"];
        }
       
        requestLog(openUrl);
        Application.OpenURL(openUrl);
    }

    public static void Onclick_openWeb(UIEvent mouseEvent)
    {
        string openUrl = mouseEvent.target["open_url"];

        requestLog(openUrl);
        Application.OpenURL(openUrl);
    }

    /// <summary>
    /// Opens with showDialog left false, so a failed download shows no alert.
    /// </summary>
    public static void Onclick_openPopup(UIEvent mouseEvent)
    {
        string url = mouseEvent.target["open_url"];
        string type = mouseEvent.target["popup_type"];

        OpenURL(url, type);
    }

	public static void Onclick_noParamOpenPopup(UIEvent mouseEvent)
	{
		string url = mouseEvent.target["open_url"];
		string type = mouseEvent.target["popup_type"];
		
		NoParamOpenURL(url, type);
	}

    /// <summary>
    /// The param attribute holds a URL-escaped encrypted payload; it is unescaped, decrypted and
    /// run as an RPC, and the ids it returns are passed to Coupon.UseCoupon. A missing or empty
    /// param does nothing.
    /// </summary>
    public static void Reward(UIEvent mouseEvent)
    {
        string codeStr = mouseEvent.target ["param"];
        
        if (!string.IsNullOrEmpty (codeStr)) {
            string unescapeUrl = WWW.UnEscapeURL(codeStr);
            string source = Encryptor.Decrypt(unescapeUrl);

            Rpc.RunRpc (source, (ids) => {
                Coupon.UseCoupon(ids);
            });
        }
    }

    public static void OnMouseClick_DownEvent(PowerUI.UIEvent mouseEvent)
    {
        OnclickElement = mouseEvent.target;

        OnclickX = mouseEvent.clientX;
        OnclickY = mouseEvent.clientY;
    }

    /// <summary>
    /// Dragging off the pressed element before release cancels the action, because the element must
    /// match the one stored on mouse-down.
    /// </summary>
    public static void OnMouseClick_UpEvent(PowerUI.UIEvent mouseEvent)
    {
        PowerUI.Element elm = mouseEvent.target;

        if (elm == OnclickElement)
        {
            Run(mouseEvent.target["method"], mouseEvent);
        }
    }

    /// <summary>
    /// Accepts "Class.Method" or "Class.Method(type@value,...)". Splitting "PoweruiManager.OnClose"
    /// on parentheses gives one piece, so the method gets the mouse event. Splitting
    /// "PoweruiManager.Foo(string@a,boolean@true)" gives three pieces, so the middle piece becomes
    /// the arguments. Only public methods of this class are found, and they are invoked with a null
    /// target, so they must be static; any other class name returns null.
    /// </summary>
    static object Run(string method, UIEvent mouseEvent)
    {
        char[] splitChar = { '(', ')' };

        string[] methodSplit = method.Split(splitChar);

        if (methodSplit.Length > 2)
        {
            method = methodSplit[0];
        }

        int lastDot = method.LastIndexOf('.');
       
        string className = method.Substring(0, lastDot);
        string methodName = method.Substring(lastDot + 1);

        System.Type type = System.Type.GetType(className);

        if (type != typeof(PoweruiManager))
        {
            return null;
        }
        
        MethodInfo found = type.GetMethod(methodName);

        if (found == null)
        {
            return null;
        }

        if (methodSplit.Length > 2)
        {
            object[] objPram = setParam(methodSplit[1].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));

            return found.Invoke(null, objPram);
        }

        return found.Invoke(null, new object[] { mouseEvent });
    }

    /// <summary>
    /// Each entry is "type@value". Only string and boolean are converted; any other tag leaves null
    /// in that slot. For example, "boolean@True" becomes true, and Convert.ToBoolean throws on text
    /// other than true or false in any letter case.
    /// </summary>
    static object[] setParam(string[] strParam)
    {
        object[] result = new object[strParam.Length];

        for (int i = 0; i < strParam.Length; i++)
        {
            string[] paramValue = strParam[i].Split('@');

            string type = paramValue[0];
            string value = paramValue[1];

            switch (type)
            {
                case "string":
                    {
                        result[i] = System.Convert.ToString(value);
                        break;
                    }

                case "boolean":
                    {
                        result[i] = System.Convert.ToBoolean(value);
                        break;
                    }
            }
        }

        return result;
    }

#endregion

#endregion // POPUP_CONTROLL

    #endregion // EVENT_FUNCTIONS
}
#endregion // CLASS

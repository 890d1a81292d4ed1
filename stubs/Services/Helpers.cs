// Stand-ins for the platform plug-ins: store set-up, store choice, ad banner, Tapjoy, the review
// prompt and the T store link. They log and keep their state; none reaches a service.
using UnityEngine;

public class PlatformUI
{
	static PlatformUI instance = new PlatformUI();
	public static PlatformUI Instance { get { return instance; } }

	public void SetupStore() { Debug.Log("PlatformUI.SetupStore"); }
}

public class PlatformInfo : MonoBehaviour
{
	public bool useTstore = false;
}

public class AdBannerHelper : MonoBehaviour
{
	/// <summary>Whether a banner shows.</summary>
	public bool bannerShown;

	public void createBanner() { Debug.Log("AdBannerHelper.createBanner"); bannerShown = true; }
	public void destroyBanner() { Debug.Log("AdBannerHelper.destroyBanner"); bannerShown = false; }
}

public class TapjoyEvent { }

public class TapjoyHelper : MonoBehaviour
{
	public bool connectRequested;

	public void requestTapjoyConnect() { Debug.Log("TapjoyHelper.requestTapjoyConnect"); connectRequested = true; }
}

public class EtceteraHelper : MonoBehaviour
{
	[System.Serializable]
	public class AskForReviewData
	{
		public GameObject targetObject;
		public string willOpenMarketEvent = "OnMsgAskForReviewWillOpenMarket";
		public string appTstore = "";
	}

	public AskForReviewData askForReview = new AskForReviewData();

	public void InitAskForReview(GameObject target) { askForReview.targetObject = target; }

	// The native review prompt, as an alert: yes opens the market.
	public void AskForReview(string title, string message)
	{
		PriveLio.Platform.SystemAlert(title, message, "Rate", "Later", delegate(bool rate) {
			if (rate && null != askForReview.targetObject) askForReview.targetObject.SendMessage(askForReview.willOpenMarketEvent);
		});
	}
}

public static class TstoreLink
{
	public static void TstoreLinkAction(string appId) { Debug.Log("TstoreLink.TstoreLinkAction " + appId); }
}

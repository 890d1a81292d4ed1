// Stand-in for the device platform library: sign-in (stays signed out) and the native alert dialog,
// which is logged and waits for the host to press one of its buttons. The library can't be had here.
using System;
using UnityEngine;

namespace PriveLio
{
	public static class Platform
	{
		static Action<bool> pending;

		static Platform() { EngineHost.reset += () => { pending = null; alert = null; }; }

		/// <summary>The alert now showing, "title: message", or null.</summary>
		public static string alert;

		public static void Init()
		{
			Debug.Log("Platform.Init: sign-in not available, signed out");
		}

		public static void SystemAlert(string title, string message, string ok)
		{
			SystemAlert(title, message, ok, null, null);
		}

		public static void SystemAlert(string title, string message, string yes, string no, Action<bool> callback)
		{
			alert = title + ": " + message;
			Debug.Log("SystemAlert [" + alert + "] " + yes + (no != null ? " / " + no : ""));
			pending = callback;
		}

		/// <summary>For the host: presses the alert's yes (true) or no (false) button.</summary>
		public static void PressAlertButton(bool yes)
		{
			Action<bool> callback = pending;
			pending = null;
			alert = null;
			if (callback != null) callback(yes);
		}
	}
}

namespace PriveLio.Store
{
	// Stand-in for the in-app store: every purchase answers unpaid and a restore finds nothing, unless
	// a test's own call names products as paid.
	public static class UncleBill
	{
		static string[] paid = new string[0];

		static UncleBill() { EngineHost.reset += () => paid = new string[0]; }

		/// <summary>For tests only: these products answer paid and are restored.</summary>
		public static void SetPaidForTest(params string[] productIds) { paid = productIds; }

		public static void AskForBuy(string productId, bool consumable, Action<bool> callback)
		{
			bool success = Array.IndexOf(paid, productId) >= 0;
			Debug.Log("UncleBill.AskForBuy " + productId + " : " + (success ? "paid" : "not paid"));
			callback(success);
		}

		public static void RestoreAllPurchases(Action<string[]> callback)
		{
			Debug.Log("UncleBill.RestoreAllPurchases : " + paid.Length);
			callback((string[])paid.Clone());
		}
	}
}

// Stand-in for the NativeX ad/offer SDK: not the vendor's code. Every call succeeds at once and reports through
// NativeXHandler's events, as the SDK's callbacks would.
using System;
using System.Collections.Generic;

public class NativeXAndroid
{
	public readonly int AppId;
	public readonly string AppName;

	public NativeXAndroid(int appId, string packageName, string appName, string publisher)
	{
		AppId = appId;
		AppName = appName;
	}
}

public class NativeXiOS
{
	public NativeXiOS(int appId, string appName, string publisher)
	{
	}
}

public class NativeXBalance
{
	public int Amount;
	public string DisplayName, ExternalCurrencyId, Id;
}

// One event per SDK callback; a method of the same name without "e_" raises each that the stand-in reports.
public static class NativeXHandler
{
	public static event Action<bool> e_didSDKinitialize;
	public static event Action<bool> e_didFeaturedOfferLoad;
	public static event Action<string> e_didInterstitialLoad;
	public static event Action<string> e_actionCompleted;
	public static event Action<string> e_actionFailed;
	public static event Action<bool> e_userLeavingApplication;
	public static event Action<List<NativeXBalance>> e_balanceTransfered;
	public static event Action<string> e_receiptId;
	public static event Action<bool> e_didPerformAction;

	public static void didSDKinitialize(bool ok) { if (e_didSDKinitialize != null) e_didSDKinitialize(ok); }
	public static void didFeaturedOfferLoad(bool ok) { if (e_didFeaturedOfferLoad != null) e_didFeaturedOfferLoad(ok); }
	public static void didInterstitialLoad(string placement) { if (e_didInterstitialLoad != null) e_didInterstitialLoad(placement); }
	public static void actionCompleted(string action) { if (e_actionCompleted != null) e_actionCompleted(action); }
	public static void balanceTransfered(List<NativeXBalance> balances) { if (e_balanceTransfered != null) e_balanceTransfered(balances); }
}

public static class NativeXCore
{
	// Action numbers as the game's NativeXAction enum has them.
	private const string WebOfferwall = "2", FeaturedOffer = "3", Interstitial = "6";

	// Currency waiting to be redeemed; only a test's own call adds to it.
	public static List<NativeXBalance> pendingBalances = new List<NativeXBalance>();

	public static void initialization(NativeXAndroid android, NativeXiOS ios)
	{
		Console.WriteLine("[nativex] initialized " + android.AppName + " (app " + android.AppId + ")");
		NativeXHandler.didSDKinitialize(true);
	}

	public static void fetchFeaturedOffer() { NativeXHandler.didFeaturedOfferLoad(true); }
	public static void fetchInterstitial(string placement) { NativeXHandler.didInterstitialLoad(placement); }
	public static void appWasRun() { Console.WriteLine("[nativex] app was run"); }

	public static void showFetchedFeaturedOffer() { Show("featured offer", FeaturedOffer); }
	public static void showFeaturedOffer() { Show("featured offer", FeaturedOffer); }
	public static void showInterstitial(string placement) { Show("interstitial " + placement, Interstitial); }
	public static void showRewardWebOfferwall() { Show("web offer wall", WebOfferwall); }

	// Transfers the pending balances, an empty list too, and empties the list.
	public static void redeemCurrency()
	{
		Console.WriteLine("[nativex] redeeming " + pendingBalances.Count + " balance(s)");
		List<NativeXBalance> balances = new List<NativeXBalance>(pendingBalances);
		pendingBalances.Clear();
		NativeXHandler.balanceTransfered(balances);
	}

	private static void Show(string what, string action)
	{
		Console.WriteLine("[nativex] showing " + what);
		NativeXHandler.actionCompleted(action);
	}
}

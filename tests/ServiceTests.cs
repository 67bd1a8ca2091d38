/*
 * Checks the game's links to device services: web pages and contact mail sent through messenger
 * events, the offer service's shows and redeeming into bucks, its start retry, native dialogs and
 * their answers, connectivity, screen size and badge, build config factories, and prefix-keyed
 * disk storage. Java calls, offers and dialogs are stubs that print tagged lines, which the tests
 * read back with Seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	/// <summary>
	/// This is the line prefix the page-open call prints, and it is reused to count pages.
	/// </summary>
	const string Web = "[java] com.dordetra.unity.ad.SBSWeb.ShowWebPage(currentActivity, ";

	[Fact]
	public void OpensPagesAndContactMail()
	{
		AndroidJavaObject.SetAnswer("com.dordetra.unity.ad.SBSAppInfo", "GetVersion", "1.0");
		Load("Menu");
		// Drains the menu's startup output so only the sends below are counted.
		Seen();
		Play("send Communication_ShowCompanyPage", "send Communication_ShowLB2Page", "send Communication_ShowUpgradePage");
		string pages = Seen();
		Assert.Contains(Web + "http://dordetra.example/)", pages);
		Assert.Contains(Web + "https://market.android.com/details?id=com.dordetra.letsbowl2)", pages);
		// Splitting on the prefix gives one more part than there are matches, so the three sends
		// opened exactly three pages.
		Assert.Equal(3, pages.Split(Web).Length - 1);
		Play("send Communication_ContactEmail");
		string mail = Seen();
		Assert.Contains("[mail] to contact@dordetra.example: ", mail);
		Assert.Contains(" Deluxe Version: 1.0 (Android)", mail);
	}

	/// <summary>
	/// The balance is queued first so the redeem press has something to collect, and the press runs
	/// at once with no wait.
	/// </summary>
	static void Redeem(int amount)
	{
		NativeXCore.pendingBalances.Add(new NativeXBalance { Amount = amount });
		Program.Run("press MorePanelManager OnRedeemClick");
	}

	[Fact]
	public void ShowsOffersAndRedeemsIntoBucksAcrossScenes()
	{
		Load("Menu");
		Seen();
		AdManager.ShowInterstitial(NativeXAdPlacementKeys.ENDOFGAME);
		NativeXUtils.Instance.ShowFeaturedOffer();
		Play("send Points_Required", "press NeedPointsController OnOK");
		string shown = Seen();
		Assert.Contains("[nativex] showing interstitial ENDOFGAME", shown);
		Assert.Contains("[nativex] showing featured offer", shown);
		Assert.Contains("[nativex] showing web offer wall", shown);
		Assert.Contains("[panel] NeedPointsPanel out", shown);
		// A second NativeXUtils is added before redeeming. The total of 12 = 5 + 7 shows each
		// balance counted once and bucks carried across both scene loads.
		new GameObject("NativeXUtils").AddComponent<NativeXUtils>();
		Player.Step();
		Redeem(5);
		Play("load Alley_1", "load Menu");
		Redeem(7);
		Assert.Equal(12, PrefsManager.GetTotalBucks());
	}

	[Fact]
	public void RetriesAFailedStartOnceAndRefusesShowsUntilStarted()
	{
		Load("Menu");
		Seen();
		// The first failed start is retried and prints initialized. A second failure is not
		// retried, and the offer wall then refuses with an error.
		NativeXHandler.didSDKinitialize(false);
		Assert.Contains("[nativex] initialized", Seen());
		NativeXHandler.didSDKinitialize(false);
		NativeXUtils.Instance.ShowOfferWall();
		string seen = Seen();
		Assert.DoesNotContain("[nativex]", seen);
		Assert.Contains("Error: NXU:NativeX didn't initialize, not showing OfferWall", seen);
	}

	[Fact]
	public void DialogsReachTheDeviceAndAnswersComeBackWhileAlive()
	{
		// Answers come back as messenger events only while the helper object is alive; after it is
		// destroyed the dialog still prints but its answer raises nothing.
		NativePlatformHelper helper = new GameObject("NativePlatformHelper").AddComponent<NativePlatformHelper>();
		List<string> got = new List<string>();
		Callback<string> clicked = s => got.Add("clicked " + s), entered = s => got.Add("entered " + s);
		Callback cancelled = () => got.Add("cancelled");
		Messenger<string>.AddListener(GameEvents.NativePlatform_DialogClicked, clicked);
		Messenger<string>.AddListener(GameEvents.NativePlatform_PromptSingleEntry, entered);
		Messenger.AddListener(GameEvents.NativePlatform_PromptCancelled, cancelled);
		NativePlatformHelper.ShowDialog("Title", "Text", "Ok");
		EtceteraAndroid.Answer("Ok");
		// The prompt for player 2 shows the default name player2.
		NativePlatformHelper.PromptForPlayerName(2);
		EtceteraAndroid.Answer("Ann");
		NativePlatformHelper.ShowOneLinePrompt("Name", "Enter", "you");
		EtceteraAndroid.Cancel();
		NativePlatformHelper.ShowPleaseWaitBusy();
		NativePlatformHelper.HideBusy();
		UnityEngine.Object.Destroy(helper.gameObject);
		NativePlatformHelper.ShowDialog("Gone", "Text", "Ok");
		EtceteraAndroid.Answer("Ok");
		Messenger<string>.RemoveListener(GameEvents.NativePlatform_DialogClicked, clicked);
		Messenger<string>.RemoveListener(GameEvents.NativePlatform_PromptSingleEntry, entered);
		Messenger.RemoveListener(GameEvents.NativePlatform_PromptCancelled, cancelled);
		Assert.Equal(new[] { "clicked Ok", "entered Ann", "cancelled" }, got);
		Assert.Equal(new[]
		{
			"[dialog] Title: Text [Ok]",
			"[dialog] Player 2: Enter Name <player2> [OK] [Cancel]",
			"[dialog] Name: Enter <you> [OK] [Cancel]",
			"[dialog] Processing: Please Wait ...",
			"[dialog] progress hidden",
			"[dialog] Gone: Text [Ok]"
		}, Seen().Split(Environment.NewLine).Where(l => l.StartsWith("[dialog]")));
	}

	[Fact]
	public void ChecksConnectivityScreenAndIOSOnlyBadge()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		// Offline, the plain check returns false and shows the Internet Unavailable dialog; the
		// silent check returns true and shows nothing.
		bool offline = NativePlatformHelper.CheckForConnectivity(), silent = NativePlatformHelper.CheckForConnectivity(true);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		EtceteraAndroid.Cancel();
		Assert.Equal((false, true, true), (offline, silent, NativePlatformHelper.CheckForConnectivity()));
		// Everything after the first split part follows one dialog line, so Single proves the
		// dialog appeared once.
		Assert.Single(Seen().Split("[dialog] Internet Unavailable")[1..]);
		// The stubbed screen is 480 high; at 720 both platforms return 720, and the height is set
		// back for later tests.
		int small = NativePlatformHelper.GetScreenSize();
		Screen.height = 720;
		int android = NativePlatformHelper.GetScreenSize();
		BuildSettings.Platform = Platform.iOS;
		int iOS = NativePlatformHelper.GetScreenSize();
		Screen.height = 480;
		Assert.Equal((480, 720, 720), (small, android, iOS));
		NativePlatformHelper helper = new GameObject("NativePlatformHelper").AddComponent<NativePlatformHelper>();
		// On iOS the badge is stored as 3. The Android set is ignored and reading on Android gives
		// 0.
		helper.SetBadge(3);
		BuildSettings.Platform = Platform.Android;
		helper.SetBadge(5);
		int onAndroid = helper.GetBadgeCount();
		BuildSettings.Platform = Platform.iOS;
		Assert.Equal((0, 3), (onAndroid, helper.GetBadgeCount()));
	}

	[Fact]
	public void BuildConfigFactoriesFillTheirSettings()
	{
		BuildConfig ios = BuildConfig.GetiOSConfig(true);
		BuildConfig android = BuildConfig.GetAndroidConfig(false);
		BuildConfig store = BuildConfig.GetAndroidConfig(true, DistributionChannel.Amazon, "Bowling", "com.dordetra.lb", "1.2", 7);
		BuildConfig any = BuildConfig.GetConfig(Platform.Standalone, DistributionChannel.Nook, ProductEdition.Lite, true);
		Assert.Equal((DistributionChannel.iOS, Platform.iOS, ProductEdition.Deluxe, true), (ios.Channel, ios.BuildPlatform, ios.Edition, ios.IsDebug));
		Assert.Equal((DistributionChannel.None, Platform.Android, ProductEdition.Deluxe, false), (android.Channel, android.BuildPlatform, android.Edition, android.IsDebug));
		Assert.Equal((DistributionChannel.Amazon, Platform.Android, ProductEdition.Deluxe, true), (store.Channel, store.BuildPlatform, store.Edition, store.IsDebug));
		// The product name also fills the build name.
		Assert.Equal(("Bowling", "Bowling", "com.dordetra.lb", "1.2", 7), (store.ProductName, store.BuildName, store.BundleIdentifier, store.PlatfromBundleVersion, store.VersionCode));
		Assert.Equal((DistributionChannel.Nook, Platform.Standalone, ProductEdition.Lite, true), (any.Channel, any.BuildPlatform, any.Edition, any.IsDebug));
	}

	[Fact]
	public void PersistToDiskSavesLoadsAndDeletesUnderItsPrefix()
	{
		// A missing id loads as null, and Save stores the value in PlayerPrefs under the lbpref_
		// prefix.
		Assert.Null(PersistToDisk.LoadByFileID("scores"));
		PersistToDisk.Save("180,150", "scores");
		Assert.Equal("180,150", PlayerPrefs.GetString("lbpref_scores"));
		Assert.Equal("180,150", PersistToDisk.LoadByFileID("scores"));
		PersistToDisk.Delete("scores");
		Assert.Null(PersistToDisk.LoadByFileID("scores"));
	}
}

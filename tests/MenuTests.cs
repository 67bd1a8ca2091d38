/*
 * Exercises the menu scene by bringing in panels, pressing keys, touching and sending messenger
 * events as typed commands, then checking the current panel, the stored prefs and the printed
 * device output. Listen records each named event into heard in arrival order. Because the class
 * lists IDisposable again, its own Dispose becomes the interface method. That Dispose removes
 * those listeners before handing over to the base reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest, IDisposable
{
	/// <summary>
	/// Holds event names in the order they arrive. The list next to it keeps each name with its
	/// delegate, because removal needs the same delegate instance that was added.
	/// </summary>
	readonly List<string> heard = new List<string>();
	readonly List<KeyValuePair<string, Callback>> listeners = new List<KeyValuePair<string, Callback>>();

	void Listen(params string[] events)
	{
		foreach(string name in events)
		{
			// The foreach variable is fresh on each pass, so each callback records its own event
			// name.
			Callback callback = () => heard.Add(name);
			Messenger.AddListener(name, callback);
			listeners.Add(new KeyValuePair<string, Callback>(name, callback));
		}
	}

	/// <summary>
	/// Listeners go first, while the messenger still holds them, and then the base resets the
	/// player and prefs.
	/// </summary>
	public new void Dispose()
	{
		listeners.ForEach(l => Messenger.RemoveListener(l.Key, l.Value));
		base.Dispose();
	}

	static string Current()
	{
		UIPanelBase panel = UIPanelManager.instance.CurrentPanel;
		// Unity's object-to-bool test treats a missing or destroyed panel as false, which gives a
		// null name.
		return panel ? panel.name : null;
	}

	[Theory]
	[InlineData(ProductVersion.Deluxe)]
	[InlineData(ProductVersion.Lite)]
	public void MenuShowsTheButtonsOfItsVersion(ProductVersion version)
	{
		// The version is set before the load so the menu reads it when it starts.
		BuildSettings.Version = version;
		Load("Menu");
		Assert.Equal(version == ProductVersion.Deluxe, GameObject.Find("DeluxeLogo").active);
		Assert.Equal(version == ProductVersion.Lite, GameObject.Find("NewLanesButton").active);
	}

	[Fact]
	public void AlleySelectedLoadsTheStoredAlley()
	{
		// The stored alley index is zero-based, so index 1 loads the scene named Alley_2.
		PrefsManager.SetCurrentAlley(1);
		Load("Menu");
		Play("send UI_AlleySelected");
		Assert.Equal("Alley_2", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeGoesBackToTheMainPanelThenQuits()
	{
		Load("Menu");
		// Each entry names a panel to bring in and the key that leaves it; the scores panel is
		// left with the Menu key.
		foreach(string back in new[] { "HelpScreen Escape", "ScoresPanel Menu", "AlleySelectPanel Escape" })
		{
			Play("press UIPanelManager BringIn " + back.Split(' ')[0], "key " + back.Split(' ')[1]);
			Assert.Equal("MainPanel", Current());
		}
		// Escape on the main panel is the last step back, and it quits the application.
		Assert.False(Application.HasQuit);
		Play("key Escape");
		Assert.True(Application.HasQuit);
	}

	[Fact]
	public void ShowsTheOpenFeintDialogAndOnlyShowUpdateOpensThePage()
	{
		Load("Menu");
		Play("send GUI_ShowOFApproval");
		Assert.Equal("OFApproveDialog", Current());
		Assert.Equal("Enable OpenFeint?", GameObject.Find("BasicDialogText").GetComponent<SpriteText>().Text);
		// The alert is raised directly; answering Later must not open any web page.
		EtceteraAndroid.showAlert("Update", "A new version", "Show Update!", "Later");
		Play("answer Later");
		Assert.DoesNotContain("ShowWebPage", Seen());
		EtceteraAndroid.showAlert("Update", "A new version", "Show Update!", "Later");
		Play("answer Show Update!");
		Assert.Contains("[java] com.dordetra.unity.ad.SBSWeb.ShowWebPage(currentActivity, https://market.android.com/details?id=com.dordetra.letsbowl2)", Seen());
	}

	[Fact]
	public void MorePanelShowsVersionAndBucksAndItsButtonsWork()
	{
		// The stubbed Java call returns 1.0 for the version, which the panel shows as v.1.0.
		AndroidJavaObject.SetAnswer("com.dordetra.unity.ad.SBSAppInfo", "GetVersion", "1.0");
		PrefsManager.AddBucks(12);
		Load("Menu");
		Play("press UIPanelManager BringIn MorePanel");
		string seen = Seen();
		Assert.Contains("[text] VersionText: v.1.0 (Android)", seen);
		Assert.Contains("[text] BucksText: Bucks:12", seen);
		// A pending balance of 5 lets the redeem press raise the 12 stored bucks to 17.
		NativeXCore.pendingBalances.Add(new NativeXBalance { Amount = 5 });
		Play("press MorePanelManager OnRedeemClick", "press MorePanelManager OnGetFreeClick", "press MorePanelManager OnAboutClick");
		Assert.Equal(17, PrefsManager.GetTotalBucks());
		// Redeem, offers and about all leave the more panel current.
		Assert.Equal("MorePanel", Current());
		seen = Seen();
		Assert.Contains("[nativex] showing web offer wall", seen);
		Assert.Contains("ShowWebPage(currentActivity, http://dordetra.example/)", seen);
		Play("press MorePanelManager OnHelpClick");
		Assert.Equal("HelpScreen", Current());
		Play("press UIPanelManager BringIn MorePanel", "press MorePanelManager OnCloseClick");
		Assert.Equal("MainPanel", Current());
	}

	[Fact]
	public void HelpScreenGoesBackOnATouchOrAClick()
	{
		Load("Menu");
		Play("press UIPanelManager BringIn HelpScreen");
		Assert.Equal("HelpScreen", Current());
		// A touch leaves the help screen, but a touch on the more panel does nothing.
		Play("touch");
		Assert.Equal("MainPanel", Current());
		Play("press UIPanelManager BringIn HelpScreen", "click");
		Assert.Equal("MainPanel", Current());
		Play("press UIPanelManager BringIn MorePanel", "touch");
		Assert.Equal("MorePanel", Current());
	}

	[Fact]
	public void SocialTogglesFlipTheirButtonsAndLogInOrOut()
	{
		string[] buttons = { "FacebookButtonOn", "FacebookButtonOff", "TwitterButtonOn", "TwitterButtonOff" };
		// Lists the non-hidden buttons among the four, always in this fixed order, so each social
		// toggle shows exactly one of its pair.
		Func<string> shown = () => string.Join(" ", buttons.Where(b => !GameObject.Find(b).GetComponent<UIButton>().IsHidden));
		Load("Menu");
		Listen(GameEvents.Social_LoginFB, GameEvents.Social_LogOutFB, GameEvents.Social_LoginTwitter, GameEvents.Social_LogOutTwitter);
		// Prefs start empty, so each first click logs in, and heard records both logins before
		// either logout.
		Play("press SocialDialogManager OnFacebookClick", "press SocialDialogManager OnTwitterClick");
		Assert.True(PrefsManager.GetFacebook() && PrefsManager.GetTwitter());
		Assert.Equal("FacebookButtonOn TwitterButtonOn", shown());
		Play("press SocialDialogManager OnFacebookClick", "press SocialDialogManager OnTwitterClick");
		Assert.False(PrefsManager.GetFacebook() || PrefsManager.GetTwitter());
		Assert.Equal("FacebookButtonOff TwitterButtonOff", shown());
		Assert.Equal(new[] { "Social_LoginFB", "Social_LoginTwitter", "Social_LogOutFB", "Social_LogOutTwitter" }, heard);
	}

	[Fact]
	public void UpgradeAndNeedPointsPromptsPauseAndGiveWay()
	{
		Load("Menu");
		Listen(GameEvents.Game_Pause, GameEvents.Game_Resume);
		Play("send Version_RequiresDeluxe");
		Assert.Equal("UpgradePanel", Current());
		Play("press UpgradeController OnUpgradeNo");
		Assert.Equal("MainPanel", Current());
		Assert.DoesNotContain("ShowWebPage", Seen());
		Play("send Version_RequiresDeluxe", "press UpgradeController OnUpgradeYes");
		Assert.Equal("MainPanel", Current());
		Assert.Contains("SBSWeb.ShowWebPage(", Seen());
		Play("send Points_Required");
		Assert.Equal("NeedPointsPanel", Current());
		Play("press NeedPointsController OnOK");
		Assert.Contains("[nativex] showing web offer wall", Seen());
		Assert.Null(Current());
		// Each prompt sends a pause, and No and Yes each send a resume. OK on the need-points
		// panel opens the offer wall with no resume and no current panel, which makes five events.
		Assert.Equal(new[] { "Game_Pause", "Game_Resume", "Game_Pause", "Game_Resume", "Game_Pause" }, heard);
	}

	[Fact]
	public void LabSavesAndClearsScoresAndPops()
	{
		Load("Menu");
		Play("press LabController SaveScore");
		// SaveScore stores a score somewhere from 10 to 299, and after all prefs are deleted the
		// first entry reads 0.
		Assert.InRange(PrefsManager.GetScoreList()[0], 10, 299);
		Play("press LabController DeleteAllPlayerPrefs");
		Assert.Equal(0, PrefsManager.GetScoreList()[0]);
		// Drains the earlier output so the check below sees only the pop.
		Seen();
		Play("press LabController ShowPop");
		Assert.Contains("[text] PopText(Clone): Strike!", Seen());
		// The pop clone is gone after the two-second wait that Play adds.
		Assert.Null(GameObject.Find("PopText(Clone)"));
	}
}

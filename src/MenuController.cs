/*
 * Drives the main menu scene: Awake chooses which menu buttons show for the build and subscribes
 * to messenger and native alert events, Start finds the panels and listens for an alley selection,
 * and Update maps the Escape and Menu keys to quitting or returning to the main panel. Selecting
 * an alley shows the loading panel, then loads that alley's scene, and OnDestroy removes the
 * subscriptions.
 */
using System;
using UnityEngine;

public class MenuController : MonoBehaviour 
{
	public UIPanelBase loadingPanel;
	public UIPanelBase alleySelectPanel;
	
	private UIPanelBase helpPanel;
	private UIPanelBase scoresPanel;
	private UIPanelBase mainPanel;

	private UIPanelManager _uiPanelManager;
	/// <summary>
	/// Label of the native alert's positive button; AlertButtonClickedEvent compares the clicked
	/// label against it.
	/// </summary>
	private readonly string _alertPositiveText = "Show Update!";

	private void Awake()
	{
		GameObject deluxeButton = GameObject.Find("DeluxeLogo");
		GameObject lanesButton = GameObject.Find("NewLanesButton");
		GameObject ofButton = GameObject.Find("OpenFeintButton");
		GameObject heyZapButton = GameObject.Find("HeyZapButton");
		
		Messenger.AddListener(GameEvents.GUI_ShowOFApproval,new Callback(ShowDialog));
		
		bool deluxeVersion = false;
		
		if (BuildSettings.Version == ProductVersion.Deluxe)
		{
			deluxeVersion = true;
		}
		
		if (BuildSettings.Partner == ProductPartner.Amazon)
		{
			// Remove Heyzapc button (for Amazon, since it does not show a full
			// screen ad, and would be counter productive to make players want to
			// run it manually)
			ShowControl(heyZapButton, false);
		}

		// The deluxe logo and the new-lanes button are mutually exclusive: a deluxe build shows
		// the logo, and any other build shows the button.
		ShowControl(deluxeButton, deluxeVersion);
		ShowControl(lanesButton, !deluxeVersion);
		ShowControl(ofButton, true);
		
		EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClickedEvent;		
	}

	void ShowControl(GameObject go, bool enable)
	{
		Common.Activate(go, enable);
		Common.Enable(go, enable);
	}
	
	private void Start()
	{
		_uiPanelManager = UIPanelManager.instance;
		if (_uiPanelManager == null)
		{
			Debug.LogError ("MenuController::Unable to find UIPanelManager");	
		}

		mainPanel = Common.FindComponent<UIPanelBase>("MainPanel");
		helpPanel = Common.FindComponent<UIPanelBase>("HelpScreen");
		scoresPanel = Common.FindComponent<UIPanelBase>("ScoresPanel");
		
		if ((helpPanel == null) || (scoresPanel == null))
		{
			Log.Error("Help or Scores Panel not found!");	
		}
		
		Messenger.AddListener(GameEvents.UI_AlleySelected,new Callback(StartGame));
		
		// When the main panel's next transition finishes, the blurred background object is
		// enabled.
		mainPanel.AddTempTransitionDelegate((p,t) =>
		{
			print("Transition TRANSLATE completed...");
			GameObject go = GameObject.Find("MainBackFuzzy");
			Common.Enable(go, true);
		});
		
		Messenger.Broadcast(GameEvents.AD_HideAd);
	}

	private void AlertButtonClickedEvent(string positiveButton)
	{
		if (positiveButton == _alertPositiveText)
		{
			Messenger.Broadcast(GameEvents.Communication_ShowLB2Page);
		}
	}
	
	private void OnDestroy()
	{
		// A new Callback on the same method and instance equals the added one, so removal matches.
		Messenger.RemoveListener(GameEvents.GUI_ShowOFApproval,new Callback(ShowDialog));
		Messenger.RemoveListener(GameEvents.UI_AlleySelected,new Callback(StartGame));
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClickedEvent;
	}
	
	
	/// <summary>
	/// Escape on the main panel quits; on the help, scores or alley-select panel, Escape or Menu
	/// returns to the main panel instead.
	/// </summary>
	void Update()
	{
		if (_uiPanelManager.CurrentPanel == mainPanel)
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				Debug.Log ("Quiting...");
				Application.Quit();
			}
		}
		
		if ((_uiPanelManager.CurrentPanel == helpPanel) || (_uiPanelManager.CurrentPanel == scoresPanel) || (_uiPanelManager.CurrentPanel == alleySelectPanel))
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
			{
				Debug.Log ("Back to MAIN");
				_uiPanelManager.BringIn("MainPanel");
			}
		}
	}
		
	private System.Collections.IEnumerator BetaExpired()
	{
		// Waits one frame before bringing in the expired panel and deactivating the play scene
		// object, if one is found.
		yield return null;
		UIPanelManager.instance.BringInImmediate("BetaExpired");

		GameObject go = GameObject.Find("PlayScene");
		if (go != null)
		{
			go.active = false;
		}
		
	}

	private void PickAlley()
	{
		UIPanelManager.instance.BringInImmediate(alleySelectPanel);
	}

	private void StartGame()
	{
		UIPanelManager.instance.BringInImmediate(loadingPanel);
		// Scene loading is deferred through Invoke so it runs after the loading panel has been
		// brought in.
		Invoke ("DoSceneLoad", 0f);
	}
	
	private void OpenFeintClicked()
	{
		Messenger.Broadcast(GameEvents.OF_ShowDashBoard);
	}
	
	private void HeyZapClicked()
	{
		Messenger.Broadcast(GameEvents.Social_HeyZapCheckin);
	}
	
	private void DoSceneLoad()
	{
		int currentAlley = PrefsManager.GetCurrentAlley();
		
		// Alleys are stored zero-based but scenes are numbered from one: a current alley of 0
		// loads Alley_1.
		Application.LoadLevel("Alley_" + (currentAlley + 1));
	}
	
	private void OnNewLanes()
	{
		Messenger.Broadcast(GameEvents.Communication_ShowUpgradePage);
	}
	
	
	private void ShowDialog()
	{
		Debug.Log ("ShowDialog()");
		ShowDialog("Enable OpenFeint?");
	}
	
	private void ShowDialog(string text, DialogButton yesButton = DialogButton.Yes, DialogButton noButton = DialogButton.None, string yesMessage = null, string noMessage = null)
    {
		// The panel is brought in first; if the text component is missing, it stays shown with its
		// previous text.
		_uiPanelManager.BringInImmediate("OFApproveDialog");
		
		SpriteText dialogText = Common.FindComponent<SpriteText>("BasicDialogText");
		
		if (dialogText == null)
		{
			Log.Error ("Unable to find dialog text");
			return;
		}
		
		dialogText.Text = text;

	}

	private void AddScore()
	{
		// Adds 20 to the running total and shows the returned total on the Debug_AddScore button;
		// DeleteScore does the same with -20 on that same button.
		int value = PrefsManager.AddToTotalRunningPoints(20);
		
		UIButton b = GameObject.Find("Debug_AddScore").GetComponent<UIButton>();
		
		b.Text = value.ToString ();
	}

	private void DeleteScore()
	{
		int value = PrefsManager.AddToTotalRunningPoints(-20);
		
		UIButton b = GameObject.Find ("Debug_AddScore").GetComponent<UIButton>();
			
		b.Text = value.ToString ();
	}

	private void DebugFlurry()
	{
		AdManager.ShowBanner();
	}
	
	private void DebugFlurry2()
	{
		AdManager.HideBanner();
	}
	
	
}

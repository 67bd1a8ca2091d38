/*
 * Drives the in-game overlay: pause, the ball picker, unlock dialogs and the end-of-game screen.
 * It reacts to Messenger events registered in Start and removed in OnDestroy. Escape or the Menu
 * key toggles pause unless the end-of-game screen is showing. When a game ends, its points are
 * banked and checked against the ball and alley unlock thresholds. The end screen then appears
 * either at once or after the unlock dialog is confirmed. Pause and resume travel as broadcast
 * events, and their handlers keep isPaused and the pause and ball buttons in step.
 */
using UnityEngine;

public class HUDController : MonoBehaviour 
{
	public GameObject dimBackground;
	public UIPanelBase pauseScreen;
	public UIButton pauseButton;
	public UIButton ballButton;
	public UIPanelBase endOfGameScreen;
	public ScoreScreenManager endOfGameScores;
	public GameObject scoreBoard;
	public GameObject pinStatus;
	public UIPanelBase ballPanel;
	public Light ballLight;
	public UIPanelBase unlockedDialog;
	public SpriteText unlockItemText;
	public SpriteText unlockItemTypeText;
	public int levelNumber = 1;
	
	private AlleyManager _alleyManager;
	private ItemManager _itemManager;
	private ScoreManager _scoreMgr;
	private LockManager _lockManager;
	private UIPanelManager _panelManager;
	private SpriteText _earnedText;
	private SpriteText _bonusText;
	private SpriteText _totalText;
	
	private bool showingEndOfGame = false;
	private bool isPaused = false;
	private bool isSelectingBall = false;
	/// <summary>
	/// Mirrors whether the FlickControl on "Ball" is enabled; ToggleFlickControl flips both
	/// together.
	/// </summary>
	private	bool isFlickEnabled = true;
	
	public static string currentLevel="BetaLevel_";
	
	// Use this for initialization
	void Start () 
	{
		
		_alleyManager = AlleyManager.Instance;
		_itemManager = ItemManager.Instance;
		_scoreMgr = ScoreManager.Instance;
		_lockManager = LockManager.Instance;
		_panelManager = UIPanelManager.instance;
		
		Messenger.AddListener(GameEvents.Game_EndGame, HandleEndOfGameStart);
		Messenger.AddListener(GameEvents.UI_BallSelected,OnBallButtonClicked);
		Messenger.AddListener(GameEvents.Game_Pause,OnGamePauseMessage);
		Messenger.AddListener(GameEvents.Game_Resume,OnGameResumeMessage);
		Messenger<int>.AddListener(GameEvents.UI_BallUnlocked, ShowBallUnlockedDialog);
		Messenger<int>.AddListener(GameEvents.UI_AlleyUnlocked, ShowAlleyUnlockedDialog);
		
		// Cached once so that HandleEndOfGame can fill in the earned, bonus and total bucks texts.
		_earnedText = endOfGameScreen.transform.FindChild("BasicDialog/EarnedText").GetComponent<SpriteText>();
		_bonusText = endOfGameScreen.transform.FindChild("BasicDialog/BonusText").GetComponent<SpriteText>();
		_totalText = endOfGameScreen.transform.FindChild("BasicDialog/HaveText").GetComponent<SpriteText>();
	}
	
	void Update() {
		// The end-of-game screen keeps the keys off; an open ball picker closes before the pause.
		if(!showingEndOfGame && (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))) {
			if(isSelectingBall)
				OnBallButtonClicked();
			TogglePause();
		}
	}
	
	void OnDestroy() {
		Messenger.RemoveListener(GameEvents.Game_EndGame, HandleEndOfGameStart);
		Messenger.RemoveListener(GameEvents.UI_BallSelected,OnBallButtonClicked);
		Messenger.RemoveListener(GameEvents.Game_Pause,OnGamePauseMessage);
		Messenger.RemoveListener(GameEvents.Game_Resume,OnGameResumeMessage);
		Messenger<int>.RemoveListener(GameEvents.UI_BallUnlocked, ShowBallUnlockedDialog);
		Messenger<int>.RemoveListener(GameEvents.UI_AlleyUnlocked, ShowAlleyUnlockedDialog);
	}
	
	/// <summary>
	/// Both the ball button and the UI_BallSelected event call this to switch the picker open or
	/// shut. isSelectingBall still holds the old state until the last line. Opening the picker
	/// disables the pause button and lights the ball; closing it reverses both.
	/// </summary>
	public void OnBallButtonClicked() {
		ToggleFlickControl();
		if(isSelectingBall) {
			_panelManager.Dismiss();
		} else {
			_panelManager.BringIn(ballPanel);
		}
		
		pauseButton.controlIsEnabled = isSelectingBall;
		ballLight.enabled = !isSelectingBall;
		
		isSelectingBall = !isSelectingBall;	
	}
	
	private void ToggleFlickControl() {
		isFlickEnabled = !isFlickEnabled;
		GameObject bowlingBall = GameObject.Find("Ball");
		FlickControl fingerControl = bowlingBall.GetComponent<FlickControl>();
		if(isFlickEnabled)
			fingerControl.enabled = true;
		else
			fingerControl.enabled = false;
	}
	private void HandleEndOfGameStart() {
		// The running total returned here, which includes this game, is what the unlock thresholds
		// are compared against.
		int total = PrefsManager.AddToTotalRunningPoints(_scoreMgr.CurrentTotal());
		PrefsManager.AddToTotalGames();
		
		// An unlock shows its dialog first; its OK continues into HandleEndOfGame.
		int ball = _lockManager.UnlockBalls(total);
		int alley = _lockManager.UnlockAlleys(total);
		// Both checks always run. Each returns -1 when nothing unlocked, so only when both are -1
		// does the end screen come up directly.
		if(ball < 0 && alley < 0) {
			HandleEndOfGame();
		}
	}
	
	private void HandleEndOfGame() {
		_panelManager.Dismiss();
		showingEndOfGame = true;
		pauseButton.controlIsEnabled = false;
		ballButton.controlIsEnabled = false;

		_earnedText.Text = Common.FormatCost(VirtualCurrencyManager.Instance.CurrentGameBucks, 1000000);
		_bonusText.Text = Common.FormatCost(VirtualCurrencyManager.Instance.CurrentBonusBucks, 1000000);
		_totalText.Text = Common.FormatCost(VirtualCurrencyManager.Instance.CurrentBucks, 100000000);
		
		// Save the game
		ShowEndOfGameScreen(true);
	}
	
	public void ShowEndOfGameScreen(){
		ShowEndOfGameScreen(true);
	}
	
	/// <summary>
	/// With show true, this saves the frame scores, shows the last game's score from prefs, shows
	/// an interstitial ad, disables the pause and ball buttons, broadcasts Game_Pause and brings
	/// the screen in. With false, it only restores the buttons, z offsets and screen.
	/// </summary>
	public void ShowEndOfGameScreen(bool show) {
		showingEndOfGame = show;

		
		if(show) {
			// The save comes first because ShowLastGameScoreFromPrefs reads from prefs.
			PrefsManager.SaveGame(_scoreMgr.frameScores);
			endOfGameScores.ShowLastGameScoreFromPrefs();
			AdManager.ShowInterstitial(NativeXAdPlacementKeys.ENDOFGAME);
		}

		pauseButton.controlIsEnabled = !show;
		ballButton.controlIsEnabled = !show;
	
		if(show)
			Common.MoveLocalZ(ballButton.gameObject, 0f);
		else
			Common.MoveLocalZ(ballButton.gameObject, -1f);
		
		if(show)
			Messenger.Broadcast(GameEvents.Game_Pause);

		if(show)
			endOfGameScreen.BringIn();
		else
			endOfGameScreen.Dismiss();
		
		int newZ = 0;
		if(show) {
			newZ = -1;
		} else {
			newZ = 0;
		}
		Common.MoveLocalZ(pinStatus, newZ);
		Common.MoveLocalZ(scoreBoard, newZ);
	}
	
	public void NextLevel() {
		
	}
	
	/// <summary>
	/// The Game_Pause and Game_Resume handlers set isPaused too, so the broadcasts from Pause and
	/// Resume leave it matching the toggled value.
	/// </summary>
	private void TogglePause() {
		isPaused = !isPaused;
		
		if(isPaused)
			Pause();
		else
			Resume();
	}
	
	private void OnGamePauseMessage()
	{
		isPaused = true;
		pauseButton.controlIsEnabled = false;
		ballButton.controlIsEnabled = false;
	}
	
	private void Pause() {
		Messenger.Broadcast(GameEvents.Game_Pause);
		_panelManager.DismissImmediate();
		pauseScreen.BringIn();
	}
	
	private void OnGameResumeMessage(){
		isPaused = false;
		pauseButton.controlIsEnabled = true;
		ballButton.controlIsEnabled = true;
		// Resuming turns the ball light off whatever the picker state.
		ballLight.enabled = false;	
	}
	
	private void Resume() {
		Messenger.Broadcast(GameEvents.Game_Resume);
		pauseScreen.Dismiss();
	}
	
	/// <summary>
	/// Quit and Menu do the same thing: announce the quit, broadcast Game_Resume, then load the
	/// "Menu" scene.
	/// </summary>
	private void Quit() {
		Messenger.Broadcast(GameEvents.Game_QuitCurrent);
		Messenger.Broadcast(GameEvents.Game_Resume);
		Application.LoadLevel("Menu");
	}
	
	private void Menu() {
		Messenger.Broadcast(GameEvents.Game_QuitCurrent);
		Messenger.Broadcast(GameEvents.Game_Resume);
		Application.LoadLevel("Menu");
	}
	
	private void PlayAgain() {
		// The end screen is hidden and the buttons re-enabled before the resume and new-game
		// events go out.
		ShowEndOfGameScreen(false);
		
		Messenger.Broadcast(GameEvents.Game_Resume);
		Messenger.Broadcast(GameEvents.Game_NewGame);
	}
	
	private void ShowBallUnlockedDialog(int ball) {
		// Only the upper bound is checked; an index past the ball table shows no dialog.
		if(ball >= _itemManager.Balls.Length){
			return;
		}
		
		unlockItemText.Text = _itemManager.Balls[ball].Name;
		unlockItemTypeText.Text = "Ball";
		Common.MoveLocalZ(ballButton.gameObject, 0f);
		unlockedDialog.BringIn();
	}
	
	private void ShowAlleyUnlockedDialog(int alley) {
		if(alley >= _alleyManager.Alleys.Length){
			return;
		}
		
		unlockItemText.Text = _alleyManager.Alleys[alley].Name;
		unlockItemTypeText.Text = "Alley";
		Common.MoveLocalZ(ballButton.gameObject, 0f);
		unlockedDialog.BringIn();
	}
	
	private void OnUnlockDialogOK()
	{
		// Puts back the -1 z offset that the unlock dialogs set to 0 on the ball button.
		Common.MoveLocalZ(ballButton.gameObject, -1f);	
		unlockedDialog.Dismiss();
		// Continues into the end-of-game flow.
		HandleEndOfGame();
	}
	
	private void OnGetFreeBucks()
	{
		NativeXUtils.Instance.ShowOfferWall();
	}
}

/// <summary>
/// Names of the events sent through Messenger; each value is its own name.
/// </summary>
public static class GameEvents
{
	/// <summary>
	/// Events are sent by name, so the console's send command can fire any of these. It uses no
	/// argument, an int or a string depending on the typed text. MessengerInternal throws when the
	/// listeners have another signature, so the argument must match how the event's listeners were
	/// added.
	/// </summary>
	public const string AD_HideAd = "AD_HideAd";
	/// <summary>
	/// In Program.Roll this follows whichever of miss, gutter or hit was sent, and comes before
	/// Roll_Complete and Ball_Respawned.
	/// </summary>
	public const string Ball_EndOfLane = "Ball_EndOfLane";
	/// <summary>
	/// Program.Roll sends this when the roll command lists no pins.
	/// </summary>
	public const string Ball_GutterBall = "Ball_GutterBall";
	/// <summary>
	/// Program.Roll sends this once, before the Pin_Fell events of a roll with pins.
	/// </summary>
	public const string Ball_HitFirstPin = "Ball_HitFirstPin";
	/// <summary>
	/// Program.Roll sends this only when the single word "miss" follows the roll command.
	/// </summary>
	public const string Ball_MissedAllPins = "Ball_MissedAllPins";
	/// <summary>
	/// This carries the GameObject found as "Ball", and it is the last event of each roll.
	/// </summary>
	public const string Ball_Respawned = "Ball_Respawned";
	/// <summary>
	/// This is always the first event of a roll.
	/// </summary>
	public const string Ball_Rolled = "Ball_Rolled";
	/// <summary>
	/// VirtualCurrencyManager sends this with the int amount just stored, for both game bucks and
	/// bonus bucks.
	/// </summary>
	public const string Bucks_Added = "Bucks_Added";
	public const string Bucks_Removed = "Bucks_Removed";
	public const string Communication_ContactEmail = "Communication_ContactEmail";
	public const string Communication_ShowCompanyPage = "Communication_ShowCompanyPage";
	public const string Communication_ShowLB2Page = "Communication_ShowLB2Page";
	public const string Communication_ShowUpgradePage = "Communication_ShowUpgradePage";
	public const string GUI_ShowOFApproval = "GUI_ShowOFApproval";
	public const string GUI_ShowPop = "GUI_ShowPop";
	public const string GameResult_NotableGame = "GameResult_NotableGame";
	public const string Game_EndGame = "Game_EndGame";
	public const string Game_NewFrame = "Game_NewFrame";
	/// <summary>
	/// VirtualCurrencyManager listens with no argument and zeroes the current game's and bonus
	/// bucks.
	/// </summary>
	public const string Game_NewGame = "Game_NewGame";
	public const string Game_NewRoll = "Game_NewRoll";
	public const string Game_Pause = "Game_Pause";
	public const string Game_QuitCurrent = "Game_QuitCurrent";
	public const string Game_Resume = "Game_Resume";
	public const string NativePlatform_DialogClicked = "NativePlatform_DialogClicked";
	public const string NativePlatform_PromptCancelled = "NativePlatform_PromptCancelled";
	public const string NativePlatform_PromptDoubleEntry = "NativePlatform_PromptDoubleEntry";
	public const string NativePlatform_PromptSingleEntry = "NativePlatform_PromptSingleEntry";
	public const string OF_ShowDashBoard = "OF_ShowDashBoard";
	public const string OF_SubmitGamePlayed = "OF_SubmitGamePlayed";
	public const string OF_SubmitHighScore = "OF_SubmitHighScore";
	public const string OF_SubmitRunningHighScore = "OF_SubmitRunningHighScore";
	public const string Pin_AnyStrike = "Pin_AnyStrike";
	public const string Pin_Bagger = "Pin_Bagger";
	public const string Pin_Double = "Pin_Double";
	/// <summary>
	/// This carries an int: one event per pin number typed after roll, so "roll 1 5" sends it for
	/// pin 1, then pin 5.
	/// </summary>
	public const string Pin_Fell = "Pin_Fell";
	public const string Pin_Hambone = "Pin_Hambone";
	public const string Pin_Spare = "Pin_Spare";
	public const string Pin_Strike = "Pin_Strike";
	public const string Pin_Turkey = "Pin_Turkey";
	public const string Points_Required = "Points_Required";
	public const string Prefs_SetSound = "Prefs_SetSound";
	public const string RollResult_Conversion = "RollResult_Conversion";
	/// <summary>
	/// Program.Roll sends this with no argument, after Ball_EndOfLane.
	/// </summary>
	public const string Roll_Complete = "Roll_Complete";
	public const string Score_Updated = "Score_Updated";
	public const string Social_HeyZapCheckin = "Social_HeyZapCheckin";
	public const string Social_LogOutFB = "Social_LogOutFB";
	public const string Social_LogOutTwitter = "Social_LogOutTwitter";
	public const string Social_LoginFB = "Social_LoginFB";
	public const string Social_LoginTwitter = "Social_LoginTwitter";
	public const string Social_PostHighScore = "Social_PostHighScore";
	public const string Social_PostRandomScore = "Social_PostRandomScore";
	public const string UI_AlleySelected = "UI_AlleySelected";
	public const string UI_AlleyUnlocked = "UI_AlleyUnlocked";
	public const string UI_BallSelected = "UI_BallSelected";
	public const string UI_BallUnlocked = "UI_BallUnlocked";
	public const string Version_RequiresDeluxe = "Version_RequiresDeluxe";
}

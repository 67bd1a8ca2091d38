/*
 * Fills a score screen from saved preferences: the end-game variant shows the last game's scores
 * with the Quit button, the other shows high scores with the Back button. Start looks up both
 * buttons by object name. ShowScores writes each value into SpriteText slots found by path under
 * Screen/Top/Rounds.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScoreScreenManager : MonoBehaviour {
	public bool IsEndGameScreen;
	public UIPanel ScorePanel; 
	UIButton _backButton;
	UIButton _quitButton;
	
	private string _baseRoundsPath ="Screen/Top/Rounds/";
	private string _scoreText ="Screen/Top/ScoreText";
	// Use this for initialization
	void Start () {
		_backButton = GameObject.Find("Back").GetComponent<UIButton>();
		_quitButton = GameObject.Find("Quit").GetComponent<UIButton>();
		HideQuitButton(!IsEndGameScreen);
		if(IsEndGameScreen)
		{
			ShowLastGameScoreFromPrefs();
		}
		else
		{
			ShowHighScoresFromPrefs();
		}
		
	}
	
	public void ShowLastGameScoreFromPrefs()
	{
		List<int> scoreList = PrefsManager.GetLastGameScoreList();
		ShowScores(scoreList, true);
	}
	
	public void ShowHighScoresFromPrefs()
	{
		List<int> scoreList = PrefsManager.GetScoreList();
		ShowScores(scoreList, false);
	}
	
	private void HideQuitButton(bool hideQuitButton)
	{
		// True hides Quit and shows Back; false does the reverse.
		_quitButton.Hide(hideQuitButton);
		_backButton.Hide(!hideQuitButton);
	}
	
	private void SetLabels(bool highScore, string label)
	{
	}
	
	private void ShowScores(List<int> scores, bool lastGame)
	{
		//pingpong has no scores
		if(scores == null)
		{
			return;	
		}
		
		if(scores.Count > 0)
		{
			//show the scores		
			int offset =0;
			SpriteText headerText = Common.FindSpriteText(_scoreText);
			// For the last game, scores[0] is the total shown in the header and entries from index
			// 1 fill slots Round01 onward.
			if(lastGame)
			{
				headerText.Text = "Score: " + scores[0];
			}
			else
			{
				headerText.Text = "High Scores";
				// For high scores offset is 1, so slot i reads scores[i-1]: slot 1 gets scores[0],
				// slot 2 gets scores[1].
				offset++;
			}
			for(int i=1; i<scores.Count; i++)
			{
				int scoreInt = scores[i-offset];
				// {1:0#} pads the index to two digits, e.g. i=3 gives
				// Screen/Top/Rounds/Round03/RoundNumber.
				string slotPath = string.Format("{0}Round{1:0#}/RoundNumber", _baseRoundsPath, i);
				SpriteText score = Common.FindSpriteText(slotPath);
				if(score != null)
				{
					score.Text = Common.FormatScore(scoreInt);
				}
				else
				{
					Debug.LogError(string.Format("Couldn't find Sprite for Slot: '{0}'", i)); //This won't be a problem if 20 slots are being maintained on both sides
					Debug.LogError(string.Format("Path: {0}", slotPath));
				}
			}
		}
	}
	
	void Quit()
	{
		// Broadcast synchronously before the Menu scene load is requested.
		Messenger.Broadcast(GameEvents.Game_QuitCurrent);
		Application.LoadLevel("Menu");
	}
}

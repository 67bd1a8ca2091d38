/*
 * Stores the bowling game's lasting player data in Unity PlayerPrefs through static methods:
 * achievement flags, running totals of points, games and bucks, the chosen ball and alley, lock
 * lists for balls, alleys and products, sound and social toggles, the last game's frame scores and
 * a table of the best totals. Each value lives under a fixed string key, and several getters write
 * a default on first read so the key exists from then on. Lock lists are kept as comma-separated
 * integer strings; each unlock or expansion reads the list, changes it in memory and writes the
 * whole string back. SaveGame writes the frames, then hands the total to SaveScore, which reorders
 * the table and broadcasts high-score or ordinary-score events through Messenger.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PrefsManager : MonoBehaviour
{
    /// <summary>
    /// Score slots are read and written as this base plus a slot index; since SaveScore writes the
    /// table sorted descending, HighScore0 holds the best total and HighScore10 the eleventh.
    /// </summary>
    private const string _scoreKeyBase = "HighScore";
    /// <summary>
    /// Frame slots use this base plus 1 to 10 for each frame's score, and index 0 for the game
    /// total written by SaveGame.
    /// </summary>
    private const string _frameKey = "FrameScore";
    private const string _soundKey = "SoundSetting";

	private const string _currentBallKey = "CurrentBall";
	private const string _currentAlleyKey = "CurrentAlley";
	private const string _ballLockListKey = "BallLockList";
	private const string _alleyLockListKey = "AlleyLockList";
    private const string _totalPointsKey = "TotalPoints";
    private const string _totalGamesKey = "TotalGames";
    private const string _totalBucksKey = "TotalBucks";
    /// <summary>
    /// Achievements are stored as this prefix plus the numeric ID; only the key's presence is
    /// checked, never its value.
    /// </summary>
    private const string _achievementBaseKey = "Achievement_";
    private const string _facebookKey = "Facebook";
    private const string _twitterKey = "TwitterOn";
	private const string _productKey = "Products";
	
	/// <summary>
	/// Size of the high-score table; GetScoreList always returns this many entries, with unused
	/// slots read as 0.
	/// </summary>
	private const int _numberScoresSaved = 11;

	/// <summary>
	/// Marks the achievement as earned and returns whether it had been earned before: true means
	/// nothing was written, false means this call just set it.
	/// </summary>
	public static bool SetAchievement(int achievementID)
	{
		string achievementKey = GetAchievementKey(achievementID);
		
		if(PlayerPrefs.HasKey(achievementKey)) //already got achievement
		{
			return true;
		}
		
		PlayerPrefs.SetInt(achievementKey, 1); //new achievement
		return false;
	}
	
	public static bool GetAchievement(int achievementID)
	{
		string achievementKey = GetAchievementKey(achievementID);
		return PlayerPrefs.HasKey(achievementKey);
	}
	
	private static string GetAchievementKey(int achievementID)
	{
		return string.Format("{0}{1}", _achievementBaseKey, achievementID);
	}
	
    public static int GetTotalRunningPoints()
    {
        return PlayerPrefs.GetInt(_totalPointsKey, 0);
    }
    
    /// <summary>
    /// Read-modify-write of the stored total; the new total is broadcast with
    /// OF_SubmitRunningHighScore and returned, and negative points lower it.
    /// </summary>
    public static int AddToTotalRunningPoints(int points)
    {
        int runningTotal = GetTotalRunningPoints();
        runningTotal = runningTotal + points;
        PlayerPrefs.SetInt(_totalPointsKey, runningTotal);
        Messenger<int>.Broadcast(GameEvents.OF_SubmitRunningHighScore, runningTotal);
        return runningTotal;
    }

    /// <summary>
    /// Overwrites the total without broadcasting, unlike AddToTotalRunningPoints.
    /// </summary>
    public static void SetTotalRunningPoints(int totalPoints)
    {
        PlayerPrefs.SetInt(_totalPointsKey, totalPoints);
    }

    public static int GetTotalBucks()
    {
        return PlayerPrefs.GetInt(_totalBucksKey, 0);
    }

    public static int AddBucks(int bucks)
    {
        int runningTotal = GetTotalBucks();
        runningTotal = runningTotal + bucks;
        PlayerPrefs.SetInt(_totalBucksKey, runningTotal);
        return runningTotal;
    }

    /// <summary>
    /// No lower bound is applied: removing 8 bucks from 5 stores -3.
    /// </summary>
    public static int RemoveBucks(int bucks)
    {
        int runningTotal = GetTotalBucks();
        runningTotal = runningTotal - bucks;
        PlayerPrefs.SetInt(_totalBucksKey, runningTotal);
        return runningTotal;
    }

    public static int GetTotalGames()
    {
        return PlayerPrefs.GetInt(_totalGamesKey, 0);
    }

    /// <summary>
    /// Counts one more game, stores it and broadcasts the new count with OF_SubmitGamePlayed.
    /// </summary>
    public static int AddToTotalGames()
    {
        int runningTotal = GetTotalGames();
        runningTotal++;
        PlayerPrefs.SetInt(_totalGamesKey, runningTotal);
        Messenger<int>.Broadcast(GameEvents.OF_SubmitGamePlayed, runningTotal);
        return runningTotal;
    }

    public static void SetTotalGames(int totalGames)
    {
        PlayerPrefs.SetInt(_totalGamesKey, totalGames);
    }
	
	#region ALLEY
	public static void SetCurrentAlley(int alleyNumber)
	{
        PlayerPrefs.SetInt(_currentAlleyKey, alleyNumber);
	}

    /// <summary>
    /// On a fresh install the first read stores alley 0 as the default, so later HasKey checks find
    /// the key.
    /// </summary>
    public static int GetCurrentAlley()
    {
        if (!PlayerPrefs.HasKey(_currentAlleyKey))
        {
            PlayerPrefs.SetInt(_currentAlleyKey, 0);
        }

        return PlayerPrefs.GetInt(_currentAlleyKey);
    }
	
	public static List<bool> GetAlleyLockList()
	{
		return GetLockList(_alleyLockListKey);
	}
	
	public static void UnlockAlley(int alley)
	{
		UnlockItem(alley, GetAlleyLockList(), _alleyLockListKey);
	}
	
	/// <summary>
	/// Pads the stored alley list with false entries up to newLength; a list already that long
	/// comes back unchanged and unsaved.
	/// </summary>
	public static List<bool> ExpandAlleyLockList(int newLength)
	{
		List<bool> locks = PrefsManager.GetAlleyLockList();
		return ExpandLockList(_alleyLockListKey, locks, newLength);
	}
	#endregion
	
	#region Product
	
	public static List<bool> GetProductLockList()
	{
		return GetLockList(_productKey);
	}
	
	public static void UnlockProduct(int product)
	{
		UnlockItem(product, GetProductLockList(), _productKey);
	}
	#endregion
	
	#region BALL
	public static void SetCurrentBall(int ballNumber)
    {
        PlayerPrefs.SetInt(_currentBallKey, ballNumber); 
    }
    /// <summary>
    /// Same default-on-first-read as GetCurrentAlley, with ball 0.
    /// </summary>
    public static int GetCurrentBall()
    {
        if (!PlayerPrefs.HasKey(_currentBallKey))
        {
            PlayerPrefs.SetInt(_currentBallKey, 0);
        }

        return PlayerPrefs.GetInt(_currentBallKey);
    }
    
	public static List<bool> GetBallLockList()
	{
		return GetLockList(_ballLockListKey);
	}

	public static void UnlockBall(int ball)
	{
		UnlockItem(ball, GetBallLockList(), _ballLockListKey);
	}
	
	public static List<bool> ExpandBallLockList(int newLength)
	{
		List<bool> locks = PrefsManager.GetBallLockList();
		return ExpandLockList(_ballLockListKey, locks, newLength);
	}
	#endregion
	
	#region LOCKING_GENERAL
	/*
	 * The ball and alley lists, along with any old, new, or poorly written
	 * lists use the same ExpandLockList method to add new balls and alleys
	 * 
	 * */
	private static List<bool> ExpandLockList(string key, List<bool> locks, int newLength)
	{
		// Lists are never shortened, and nothing is written when no padding is needed. Example: a
		// stored list of 3 with newLength 5 gains two false entries and is saved with 5.
		if(locks.Count >= newLength)
		{
			return locks;	
		}
		
		//add new elements so that list length == ball count
		while(locks.Count < newLength)
		{
			locks.Add(false);
		}
		
		SaveLockList(key, locks);
		
		return locks;
		
	}

	/*
	 * This method serves to save and load both the ball lock lists 
	 * and the alley lock lists.
	 * When a new alley or ball is requested to be unlocked each of these
	 * lists need to be fetched, the alley or ball unlocked, and the list resaved
	 * */
	public static void UnlockItem(int itemIndex, List<bool> currentLocks, string lockListKey)
	{
		// Negative indexes are ignored without saving anything.
		if (itemIndex < 0)
		{
			return;	
		}
		
		// Example: with 3 entries and itemIndex 5, indexes 3, 4 and 5 are added as false and 5 is
		// then set true below, so the skipped items 3 and 4 stay locked.
		if (itemIndex >= currentLocks.Count)
		{
			//add new elements so that list length == ball count
			while (currentLocks.Count <= itemIndex) //must == itemIndex for indexing
			{
				currentLocks.Add(false);
			}
		}
		
		//ball exists in list and has been properly added to the lock list
		
		currentLocks[itemIndex] = true;
		// The caller's list is changed in place before saving, so it matches what is now stored.
		SaveLockList(lockListKey, currentLocks);
	}
	
	/*
	 * The ball and alley lists serve different purposes;
	 * however, the same save mechanism is used to save
	 * both. This method converts a List<bool> into a comma
	 * separated string then saves the string to Preferences.
	 * 
	 * example string: "0,1,0,0,1,0,0,0"
	 * 
	 * */
	private static void SaveLockList(string lockKey, List<bool> locks)
	{
		// Each flag is converted to an int before the values are joined with commas; GetLockList
		// parses and converts back in the reverse order.
		int[] toIntArr = locks.ToArray().ConvertArray<bool, int>();
		string preString = toIntArr.ToString<int>(",");
		PlayerPrefs.SetString(lockKey, preString);
	}
	
	/// <summary>
	/// Reads the comma-separated ints stored under prefKey and turns them back into a list of
	/// flags, one per item index.
	/// </summary>
	private static List<bool> GetLockList(string prefKey)
	{
		List<int> locks = new List<int>();
		
		// A missing key is created holding a single 1, so a new list has exactly one entry and its
		// first item starts unlocked.
		if (!PlayerPrefs.HasKey(prefKey))
		{
			locks.Add(1);
			PlayerPrefs.SetString(prefKey, locks.ToString<int>(","));
		}
		
		//example string: (1,0,0,1,0,0,0,0)
		string preString = PlayerPrefs.GetString(prefKey); 
		int[] toInt = preString.ToArray<int>(",");
		return toInt.ConvertList<int,bool>();
	}
	
	#endregion
	
	#region SOCIAL
	public static void SetSound(bool isSoundOn)
    {
        PlayerPrefs.SetInt(_soundKey, isSoundOn ? 1 : 0);
    }
	
	public static bool GetSound()
	{
        if (!PlayerPrefs.HasKey(_soundKey))
        {
            //Default to ON
            PlayerPrefs.SetInt(_soundKey, 1);
        }

        // Any stored value other than 1 reads as off.
        return PlayerPrefs.GetInt(_soundKey) == 1;
	}

    public static void SetFacebook(bool isOn)
    {
        PlayerPrefs.SetInt(_facebookKey, isOn ? 1 : 0);
    }

    public static bool GetFacebook()
    {
        // Facebook and Twitter default to off and, like sound, store their default on first read;
        // only a stored 1 reads as on.
        if (!PlayerPrefs.HasKey(_facebookKey))
        {
            PlayerPrefs.SetInt(_facebookKey, 0);
        }

        return PlayerPrefs.GetInt(_facebookKey) == 1;
    }

    public static void SetTwitter(bool isOn)
    {
        PlayerPrefs.SetInt(_twitterKey, isOn ? 1 : 0);
    }

    public static bool GetTwitter()
    {
        if (!PlayerPrefs.HasKey(_twitterKey))
        {
            PlayerPrefs.SetInt(_twitterKey, 0);
        }

        return PlayerPrefs.GetInt(_twitterKey) == 1;
    }
	#endregion

    /// <summary>
    /// Expects at least ten entries; a null frame writes nothing and adds nothing to the total.
    /// </summary>
    internal static void SaveGame(FrameScore[] frameScores)
    {
        int totalScore = 0;
        //just save the score figures
        //  we don't have the detail in the frameScores like pindowns etc.
        for (int cnt = 0; cnt < 10; cnt++)
        {
            if (frameScores[cnt] != null)
            {
                PlayerPrefs.SetInt(PrefsManager.GetFrameKey(cnt + 1), frameScores[cnt].Score);
                totalScore += frameScores[cnt].Score;
            }
        }

        PlayerPrefs.SetInt(PrefsManager.GetFrameKey(0), totalScore);

        SaveScore(totalScore);
    }

    public static void SaveScore(int totalScore)
    {
        // The list always holds eleven entries, so after the Add it has twelve and the loop below
        // writes only the top eleven, dropping the lowest.
        List<int> scoreList = GetScoreList();

        scoreList.Add(totalScore);
		scoreList.Sort();
		scoreList.Reverse(); //sorted descending

        for(int i = 0; i < _numberScoresSaved; i++)
        {
            if (scoreList.Count > i)
            {
                PlayerPrefs.SetInt(GetScoreKey(i), scoreList[i]);
            }
        }

        // After sorting, scoreList[0] is the best, so a total equal to it counts as a high score,
        // ties included. Example: stored best 180; a new 180 or 210 takes the high-score branch,
        // 150 the random-post branch.
        if (scoreList.Count == 1 || scoreList[0] == totalScore)
        {
            //100k HighScore Status
            Messenger<int>.Broadcast(GameEvents.OF_SubmitHighScore, totalScore);

            //FB High Score post
            Messenger<int>.Broadcast(GameEvents.Social_PostHighScore, totalScore);
        }
        else
        {
            //FB Random Post
            Messenger<int>.Broadcast(GameEvents.Social_PostRandomScore, totalScore);
        }

    }

    public static List<int> GetScoreList()
    {
        List<int> scores = new List<int>();

        for(int i = 0; i < _numberScoresSaved; i++)
        {
            scores.Add(GetScore(i));
        }

        return scores;
    }

    private static int GetScore(int slot)
    {
        string key = GetScoreKey(slot);
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key, 0);
        else
            return 0;
    }
	
	private static string GetScoreKey(int slot)
    {
        return string.Format("{0}{1}", _scoreKeyBase, slot); 
    }

    private static string GetFrameKey(int frame)
    {
        return string.Format("{0}{1}", _frameKey, frame);
    }

    /// <summary>
    /// Rebuilds the last saved game as eleven values: indexes 1 to 10 are the frame scores, 0 where
    /// a key is missing, and index 0 is their sum recomputed here rather than read from frame key
    /// 0.
    /// </summary>
    internal static List<int> GetLastGameScoreList()
    {
        int[] framescores = new int[_numberScoresSaved];
        int totalscore = 0;
        for (int cnt = 1; cnt <= 10; cnt++)
        {
            string searchkey = PrefsManager.GetFrameKey(cnt);
            int framescore = 0;
            if (PlayerPrefs.HasKey(searchkey))
            {
                framescore = PlayerPrefs.GetInt(searchkey);
            }
            totalscore += framescore;
            framescores[cnt] = framescore;
        }

        framescores[0] = totalscore;

        return new List<int>(framescores);
    }
}

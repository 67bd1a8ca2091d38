using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unlocks balls and alleys once the running total reaches their thresholds.
/// </summary>
public class LockManager : MonoBehaviour 
{
	private static LockManager _instance = null;
	public static LockManager Instance  {
		get {
			if(_instance == null) 
			{ 
				// Search the scene for a LockManager object
				_instance = FindObjectOfType(typeof(LockManager)) as LockManager;
     
				// Validate exactly one such object exists in the scene
				if(_instance == null) {
					Debug.LogError("Could not locate a LockManager object. You must have exactly one LockManager in the scene.");
				}
			}
			return _instance;
		}
	}
	
	private delegate void UnlockMethod(int itemIndex);
	
	private ScoreManager _scoreMgr;
	private ItemManager _itemManager;
	private AlleyManager _alleyManager;
	
	// Use this for initialization
	void Start () 
	{
		_itemManager = ItemManager.Instance;
		_alleyManager = AlleyManager.Instance;
		_scoreMgr = ScoreManager.Instance;
	}

	
	void OnDestroy () {}

	
	/// <summary>
	/// Based off of total points, unlock balls
	/// </summary>
	/// <param name="totalPoints"></param>
	/// <returns></returns>
	public int UnlockBalls(int totalPoints) {
				
		int bigYesThreshold = 0;
		// True only with four or more thresholds, so index 3 exists. Otherwise the limit stays 0.
		if(4 < Common.Const.NewBallThresholds.Length + 1) {
			bigYesThreshold = Common.Const.NewBallThresholds[3];
		}//if
		
		// Non-Deluxe builds unlock balls only below the fourth threshold. With a 0 limit,
		// non-negative totals unlock nothing.
		if(BuildSettings.Version == ProductVersion.Deluxe || totalPoints < bigYesThreshold){
			return UnlockItems
				( totalPoints
				, _itemManager.Balls
				, PrefsManager.GetBallLockList()
				, Common.Const.NewBallThresholds
				, PrefsManager.UnlockBall
				, GameEvents.UI_BallUnlocked);
		}//if
		
		return -1;

	}
	
	/// <summary>
	/// Based off of total points, unlock Alleys
	/// </summary>
	/// <param name="totalPoints"></param>
	/// <returns></returns>
	public int UnlockAlleys(int totalPoints) {	
		// Alleys unlock only in Deluxe builds; -1 means nothing was unlocked.
		if(BuildSettings.Version == ProductVersion.Deluxe) {
			return UnlockItems(totalPoints, _alleyManager.Alleys, PrefsManager.GetAlleyLockList(), Common.Const.NewAlleyThresholds, PrefsManager.UnlockAlley, GameEvents.UI_AlleyUnlocked);
		}//if
		return -1;
	}
		
	/// <summary>
	/// Walks the shorter of thresholds and items. A true lock entry skips the item; a missing entry
	/// counts as false. Each unlock broadcasts its index, and the highest index unlocked is
	/// returned, or -1. E.g. thresholds {0,100,500}, total 250, locks {true,false,false} gives
	/// unlock(1) and returns 1.
	/// </summary>
	private int UnlockItems(int totalPoints, ItemData[] items, List<bool> locks, int[] thresholds, UnlockMethod unlock, string eventToIssue) {
		int unlockIndex = -1;
		for(int i=0; i < thresholds.Length && i<items.Length; i++) {
			bool isLocked = locks.Count > i ? locks[i] : false;
			if(thresholds[i] <= totalPoints && !isLocked) {
				unlock(i);
				unlockIndex = i;	
				Messenger<int>.Broadcast(eventToIssue, i);
			}//if
		}//for
		
		return unlockIndex;
	}		
}

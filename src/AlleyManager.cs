/*
 * Builds a fixed table of three alleys when the scene starts and exposes it through a scene-wide
 * singleton. Reading Alleys before Start has run logs an error and returns null. Setup also asks
 * PrefsManager to grow the stored alley lock list to the table length.
 */
using UnityEngine;


public class AlleyData : ItemData{}

/// <summary>
/// contains info that is unlocking based
/// </summary>
public class AlleyManager : MonoBehaviour 
{	
	/// <summary>
	/// Singleton implementation
	/// </summary>
	private static AlleyManager _instance;
	public static AlleyManager Instance {
		get {
			// The scene is searched only while nothing is cached; if the search fails, the error
			// is logged and null is returned.
			if(!_instance) {
				_instance = (AlleyManager)FindObjectOfType(typeof(AlleyManager));
				if(!_instance) {
					Debug.LogError("Unable to find AlleyManager!");
				}
			}
			
			return _instance;
		}
	}
	
	private AlleyData[] _alleys;
	public  AlleyData[] Alleys {
		get{
			if(_alleys == null) {
				Debug.LogError("_alley array not yet setup!");
				return null;
			}
			
			return _alleys;
		}
	}
	
	
	// Use this for initialization
	void Start () 
	{
		SetupAlleys();
	}
	
	
	private void SetupAlleys()
	{
		
		// Each entry's Index equals its array slot.
		_alleys = new AlleyData[3];
		
		_alleys[0] = new AlleyData {Index = 0, Name = "Basic Alley"};
		_alleys[1] = new AlleyData {Index = 1, Name = "Clown Alley"};
		_alleys[2] = new AlleyData {Index = 2, Name = "Austin Alley"};
		
		PrefsManager.ExpandAlleyLockList(_alleys.Length);
	}	
}

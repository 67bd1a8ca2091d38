using UnityEngine;

public class TimeBomb : MonoBehaviour {
	
	static string menuName = "Menu";
	
	/// <summary>
	/// Returns true and loads the menu scene only when timed out; it never reloads while the menu
	/// is already open.
	/// </summary>
	public static bool IsExpired()
	{
		
		if(isTimedOut())
		{
			//If we are already in the menu, we don't want to keep trying to reload the menu.
			if(Application.loadedLevelName != menuName)
			{
				Application.LoadLevel(menuName);
			}
			return true;
		}
		
		
		
		return false;	
	}
	
	public static bool isTimedOut()
	{
		// Always false, so IsExpired never loads the menu.
		return false;
	}
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}

/*
 * Builds the ball catalogue from the material array on the BowlingBall component of the object
 * named "Ball". Each material name is split at its first underscore into a slot number and a
 * display name. The BallData goes into that slot, and the component's ballMaterialMap records
 * which material index fills it. GetBall and Balls hand entries out, returning null with a logged
 * error when the table is missing or the index is out of range.
 */
using UnityEngine;

public class BallData : ItemData
{
	public Material Material { get; set;}	
}

public class ItemManager : MonoBehaviour
{
	/// <summary>
	/// Singleton implementation
	/// </summary>
	private static ItemManager _instance;
	public static ItemManager Instance {
		get {
			if(!_instance) {
				_instance = (ItemManager)FindObjectOfType(typeof(ItemManager));
				if(!_instance) {
					Debug.LogError("Unable to find ItemManager!");
				}
			}
			
			return _instance;
		}
	}
		
	private BallData[] _balls;
	public  BallData[] Balls {
		get{
			if(_balls == null) {
				Debug.LogError("_ball array not yet setup!");
				return null;
			}
			
			return _balls;
		}
	}
	
	private BowlingBall _bbScript;

	private void Start () 
	{
		_bbScript = Common.FindComponent<BowlingBall>("Ball"); // note: "Ball" is the name of the gameObject that contains the BowlingBall component
		
		if(_bbScript == null) {
			Debug.LogError("BallListController::Unable to find BowlingBall Script!");
		}
		
		SetupBalls();
	}
	
	public BallData GetBall(int ball) {
		if(_balls == null) {
			Debug.LogError("GetBall::_balls is NULL");
			return null;
		}
		
		if(ball < 0 || ball >= _balls.Length) {
			Debug.LogError("ball " + ball + " outside ball array of len: " + _balls.Length);
			return null;
		}
		
		return _balls[ball];
		
	}
			
	private void SetupBalls()
	{
		Debug.Log("Setting up Balls : " + _bbScript.ballMaterials.Length);
		
		_balls = new BallData[_bbScript.ballMaterials.Length];
		_bbScript.ballMaterialMap = new int[_bbScript.ballMaterials.Length];
		
		for(int i=0; i<_bbScript.ballMaterials.Length; i++) {
			string name = _bbScript.ballMaterials[i].name;
			// For example, a material named "3_Striped" fills slot 3 with the name "Striped".
			// Numbers must lie between 0 and the material count minus 1.
			int underscoreIndex = name.IndexOf("_");
			if(underscoreIndex < 0) {
				Debug.LogError("Unable to find _ in ball material name: " + name);
				// A malformed name ends setup here, which leaves the later slots null and skips
				// the lock list expansion.
				return;				
			}
			int ballNumber = 0;
			if(!int.TryParse(name.Substring(0,underscoreIndex), out ballNumber))
			{
				Debug.LogError("Unable to parse ball number from ball material name: " + name);
				return;
			}
			if(ballNumber < 0 || ballNumber >= _balls.Length){
				Debug.LogError("ballNumber: " + ballNumber + ", doesn't fit in _ball array of len: " + _balls.Length);
				return;
			}
			
			string ballName = name.Substring(underscoreIndex+1);

			_balls[ballNumber] = new BallData { Index = ballNumber, Name = ballName, Material = _bbScript.ballMaterials[i]};
			// Slots follow the parsed number rather than loop order, so this map turns a slot back
			// into a material index. If two materials parse to the same number, the later one
			// keeps the slot.
			_bbScript.ballMaterialMap[ballNumber] = i;
			Debug.Log("Ball:" + ballNumber + ",Map:" + i + ", Name:" + ballName);
		}//for
		
		PrefsManager.ExpandBallLockList(_balls.Length);
	}
	
	private int GetBallCost(int ballNumber)
	{
		return 0;
	}
}

/*
 * Shows the stored running point total once, when the scene starts, and does not refresh it
 * afterwards.
 */
using UnityEngine;

public class RunningTotalManager : MonoBehaviour 
{

	public SpriteText pointsText;
	
	// Use this for initialization
	void Start () 
	{
		SetPoints();
	}
	
	private void SetPoints() {
		pointsText.Text = PrefsManager.GetTotalRunningPoints().ToString();
	}
}

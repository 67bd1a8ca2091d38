/*
 * Mirrors the knocked-down state of ten pins onto ten pin sprites each frame, hiding a sprite
 * whose pin is down.
 */
using UnityEngine;

public class PinStatusManager : MonoBehaviour
{
	private ScoreManager _scoreMgr;
	
	private PackedSprite[] _pins = new PackedSprite[10];

	private void Start()
	{
		_scoreMgr = ScoreManager.Instance;
		
		
		for (int i=1; i<=10; ++i)
		{
			// The 0# format pads to two digits: i=1 gives Pins/Pin01, i=10 gives Pins/Pin10.
			string path = string.Format("Pins/Pin{0:0#}", i);
			_pins[i-1] = GameObject.Find(path).GetComponent<PackedSprite>();
		}
	
		
	}
	
	
	private void Update()
	{
		pinStatus();
	}
	
	private void pinStatus()
	{
		if ((_scoreMgr.pinKDStatus == null) ||
			(_scoreMgr.pinKDStatus.Length < 10))
		{
			// Pins may not have been initialized, or Ball is resetting
			return;
		}
		
        for (int i=1; i<=10; ++i)
        {
           _pins[i-1].renderer.enabled = !_scoreMgr.pinKDStatus[i-1];
        }
	}
}

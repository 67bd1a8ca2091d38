using UnityEngine;

/// <summary>
/// Shows either the on or the off button from the stored sound setting. Toggling stores the setting
/// and broadcasts Prefs_SetSound.
/// </summary>
public class SoundButtonHandler : MonoBehaviour {

	public bool showBack = false;
	
	
	GameObject _soundOnButton;
	GameObject _soundOffButton;
	GameObject _soundBack;
	bool _isSoundOn = true;

	// Use this for initialization
	void Start () {
		_isSoundOn = PrefsManager.GetSound();
		_soundOnButton= 	GameObject.Find("SoundButton/SoundOn");
		_soundOffButton = 	GameObject.Find("SoundButton/SoundOff");
		_soundBack = 		GameObject.Find("SoundButton/SoundBack");
			
		// Logged only; Start still goes on to set the buttons.
		if(_soundOnButton == null || _soundOffButton == null || _soundBack == null)
		{
			Log.Error("Unable to find sound buttons");	
		}
		SetSoundButton ( _isSoundOn );
		
	}
	
	void SetSoundButton(bool isSoundOn)
	{
		Common.Enable(_soundBack, showBack);
		Debug.Log("isSound: "+ isSoundOn);
		Common.Activate(_soundOnButton, isSoundOn);
		Common.Activate(_soundOffButton, !isSoundOn);
	}
	
	public void ToggleSound()
	{
		_isSoundOn = !_isSoundOn;
		SetSoundButton(_isSoundOn);
		PrefsManager.SetSound(_isSoundOn);
		Messenger<bool>.Broadcast(GameEvents.Prefs_SetSound, _isSoundOn);
		
	}
}

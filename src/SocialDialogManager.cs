/*
 * Keeps paired on/off Facebook and Twitter buttons in step with the saved preferences. Start finds
 * the four buttons by object name, replacing any inspector values, and shows the saved state. A
 * click flips the preference, swaps which button is visible and broadcasts a login or logout
 * event.
 */
using UnityEngine;

public class SocialDialogManager : MonoBehaviour 
{
	public 	UIButton 	facebookOn;
	public 	UIButton 	facebookOff;
	public	UIButton	twitterOn;
	public 	UIButton	twitterOff;
	// Use this for initialization
	void Start () 
	{
		facebookOn = GameObject.Find("FacebookButtonOn").GetComponent<UIButton>();
		facebookOff = GameObject.Find("FacebookButtonOff").GetComponent<UIButton>();
		twitterOn = GameObject.Find("TwitterButtonOn").GetComponent<UIButton>();
		twitterOff = GameObject.Find("TwitterButtonOff").GetComponent<UIButton>();
		
		SetFacebook(PrefsManager.GetFacebook(), true);
		SetTwitter(PrefsManager.GetTwitter(), true);
	}

	public void OnFacebookClick()
	{
		Log.Message("Toggling Facebook");
		bool currentlyOn = PrefsManager.GetFacebook();
		SetFacebook(!currentlyOn, false);
	}
	
	private void SetFacebook(bool isOn, bool buttonOnly) 
	{
		// The off button hides when on and the on button hides when off, so exactly one of the
		// pair shows.
		facebookOff.Hide(isOn);
		facebookOn.Hide(!isOn);
		if(!buttonOnly){ 
			PrefsManager.SetFacebook(isOn);
			if(isOn) {
				Messenger.Broadcast(GameEvents.Social_LoginFB);
			} else {
				Messenger.Broadcast(GameEvents.Social_LogOutFB);
			}
		}
		
	}
	
	public void OnTwitterClick()
	{
		Log.Message("Toggling Twitter");
		bool currentlyOn = PrefsManager.GetTwitter();
		SetTwitter(!currentlyOn, false);
	}
	
	private void SetTwitter(bool isOn, bool buttonOnly)
	{
		twitterOff.Hide(isOn);
		twitterOn.Hide(!isOn);
		// Unlike SetFacebook, this writes the preference even when buttonOnly is true, so Start
		// saves the current Twitter value back.
		PrefsManager.SetTwitter(isOn);
		if(!buttonOnly){
			if(isOn) {
				Messenger.Broadcast(GameEvents.Social_LoginTwitter);
			} else {
				Messenger.Broadcast(GameEvents.Social_LogOutTwitter);
			}
		}//if
	}
}

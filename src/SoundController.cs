/*
 * Plays bowling sound effects in response to messenger events about the ball and the pins. On each
 * respawn, SetSound counts the standing pins in ScoreManager and chooses which impact clip the
 * first pin hit will play. The shared flag playedSoundForThisFrame lets only one cheer, turkey,
 * gutter or miss sound play between respawns. Start must find ScoreManager.Instance before any
 * respawn, because SetSound reads it without a null check.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	
	public AudioClip ballRollingSound;
	public AudioClip strikeSound;
	public AudioClip spareSound;
	public AudioClip pinSound;		
	public AudioClip noPinSound;
	public AudioClip missSound;
	public AudioClip turkeySound;	
	public AudioClip[] strikeCheers;
	public AudioClip[] spareCheers;
	public AudioClip[] gutterSounds;
		
	public enum PinSound{Strike, Spare, Pin}
	public PinSound soundToPlay;
	public bool playCheers = true;
	public bool playGutterSounds = true;

	private ScoreManager _scoreMgr;
	/// <summary>
	/// Chooses between one clip on the first pin hit (false) and one pinSound for each fallen pin
	/// (true).
	/// </summary>
	private bool singlePinSounds;
	private bool playedSoundForThisFrame;
	
	
	void Start()
	{
		playedSoundForThisFrame = false;
		_scoreMgr = ScoreManager.Instance;
		
		if(_scoreMgr == null)
			Debug.LogError("ScoreManager:Not Found");
		
		Messenger.AddListener(GameEvents.Ball_Rolled, BallRolled);
		Messenger.AddListener(GameEvents.Ball_HitFirstPin, BallHitsFirstPin);
		Messenger.AddListener(GameEvents.Ball_GutterBall, PlayGutterSound);
		Messenger.AddListener(GameEvents.Ball_MissedAllPins, MissedAllPinsSound);
		Messenger<GameObject>.AddListener(GameEvents.Ball_Respawned, BallRespawned);
		Messenger<int>.AddListener(GameEvents.Pin_Fell, PinFell);
		Messenger.AddListener(GameEvents.Pin_AnyStrike, PlayStrikeCheer);
		Messenger.AddListener(GameEvents.Pin_Spare, PlaySpareCheer);
		Messenger.AddListener(GameEvents.Pin_Turkey, PlayTurkeySound);
	
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener(GameEvents.Ball_Rolled, BallRolled);
		Messenger.RemoveListener(GameEvents.Ball_HitFirstPin, BallHitsFirstPin);
		Messenger.RemoveListener(GameEvents.Ball_GutterBall, PlayGutterSound);
		Messenger.RemoveListener(GameEvents.Ball_MissedAllPins, MissedAllPinsSound);
		Messenger<GameObject>.RemoveListener(GameEvents.Ball_Respawned, BallRespawned);
		Messenger<int>.RemoveListener(GameEvents.Pin_Fell, PinFell);
		Messenger.RemoveListener(GameEvents.Pin_AnyStrike, PlayStrikeCheer);
		Messenger.RemoveListener(GameEvents.Pin_Spare, PlaySpareCheer);
		Messenger.RemoveListener(GameEvents.Pin_Turkey, PlayTurkeySound);


	}
	
	void BallRespawned(GameObject go)
	{
		playedSoundForThisFrame = false;
		SetSound();
	}
	
	void SetSound()
	{
		int remainingPins = 0;
	
		// A true entry in pinKDStatus means that pin is down. If the array is missing or too
		// short, remainingPins stays 0 and the Pin clip is chosen.
		if(_scoreMgr.pinKDStatus != null && _scoreMgr.pinKDStatus.Length >= 10)
		{
			for (int i = 1; i <= 10; i++)
			{
				remainingPins += _scoreMgr.pinKDStatus[i-1] == true ? 0 : 1;
			}
		}
		
		// More standing pins means a bigger impact clip: 7 to 10 give Strike, 4 to 6 give Spare,
		// and 0 to 3 give Pin. A fresh rack of 10 gives Strike, and 5 left gives Spare.
		if(remainingPins > 6)
			soundToPlay = PinSound.Strike;
		else if(remainingPins > 3)
			soundToPlay = PinSound.Spare;
		else
			soundToPlay = PinSound.Pin;
		
		Log.Message("Setting sound to play to : "+soundToPlay);
		
	}
	
	void PlayStrikeCheer()
	{
		
		// The first of these event sounds since the last respawn sets the flag, so any later ones
		// are ignored until BallRespawned clears it.
		if(playCheers == false || strikeCheers.Length == 0 || playedSoundForThisFrame == true)
			return;
		
		playedSoundForThisFrame = true;		
		// A random clip is taken from the array, and the length check above keeps this from
		// running on an empty one.
		AudioClip cheer = (AudioClip) Common.RandomItem(strikeCheers);
		SoundManager.PlayAudioClip(cheer);

	}
	
	void PlaySpareCheer()
	{

		if(playCheers == false || spareCheers.Length == 0 || playedSoundForThisFrame == true)
			return;
		
		playedSoundForThisFrame = true;		
		AudioClip cheer = (AudioClip) Common.RandomItem(spareCheers);
		SoundManager.PlayAudioClip(cheer);
		
	}
	
	
	void PlayTurkeySound()
	{
		if(playCheers == false || turkeySound == null || playedSoundForThisFrame == true)
			return;
		
		playedSoundForThisFrame = true;
		SoundManager.PlayAudioClip(turkeySound);
		
	}
	
	void PlayGutterSound()
	{
	
		if(playGutterSounds == false || gutterSounds.Length == 0 || playedSoundForThisFrame == true)
			return;
		
		playedSoundForThisFrame = true;
		AudioClip gutterSound = (AudioClip) Common.RandomItem(gutterSounds);
		SoundManager.PlayAudioClip(gutterSound);
	}
	
	void MissedAllPinsSound()
	{
	
		Log.Message("MissedAllPinsSound");
		if(playedSoundForThisFrame == true)
			return;
		
		playedSoundForThisFrame = true;
		// Unlike the cheers, this ignores playCheers and plays two clips at the same moment.
		SoundManager.PlayAudioClip(noPinSound);
		SoundManager.PlayAudioClip(missSound);
	}
	
	void BallRolled()
	{
		// The rolling sound is not gated by playedSoundForThisFrame, so it plays on every roll
		// event.
		SoundManager.PlayAudioClip(ballRollingSound);

	}
	
	void BallHitsFirstPin()
	{
		Log.Message("Ball hit first pin");
		if(!singlePinSounds)
			SoundManager.PlayAudioClip(GetAudioClip(soundToPlay));
	}
	
	void PinFell(int pinNumber)
	{
		if(singlePinSounds)
			SoundManager.PlayAudioClip(pinSound);

	}
	
	/// <summary>
	/// The default branch falls back to pinSound for any value outside the three enum members.
	/// </summary>
	AudioClip GetAudioClip(PinSound sound)
	{
		switch (sound)
		{
		case SoundController.PinSound.Strike:
			return strikeSound;
						
		case SoundController.PinSound.Spare:
			return spareSound;
						
		case SoundController.PinSound.Pin:
			return pinSound;
						
		default:
			return pinSound;
		}	
	}
	
}

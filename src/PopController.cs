/*
 * Shows short animated text pops for bowling events, subscribing to Messenger in Start and
 * unsubscribing in OnDestroy. Strike, spare, turkey and GUI_ShowPop messages go through
 * QueueShowPop, which starts a coroutine that waits 1.25 seconds before calling ShowPop. A gutter
 * ball is shown at once. ShowPop spawns a copy of spriteTextRef through a TextAnimator using
 * randomly chosen animations. The popQueued, popMsg and popOffest fields are read and reset by the
 * parameterless ShowQueued on Ball_EndOfLane.
 */
using UnityEngine;
using System.Collections;

public class PopController : MonoBehaviour {
	public GameObject spriteTextRef;

	private ScoreManager _scoreMgr;
	private bool popQueued =false;
	private float popOffest =0f;
	private string popMsg = string.Empty;
	
	// Use this for initialization
	void Start () {
		_scoreMgr = ScoreManager.Instance;
		if(_scoreMgr == null)
		{
			Debug.LogError("ScoreManager:Not Found");	
		}
		
		// Attach to Events
		Messenger.AddListener(GameEvents.Pin_Strike, ShowStrikePop);
		Messenger.AddListener(GameEvents.Pin_Spare, ShowSparePop);
		Messenger.AddListener(GameEvents.Pin_Turkey, ShowTurkeyPop);
		Messenger.AddListener(GameEvents.Ball_GutterBall, ShowBallGutter);
		Messenger<string>.AddListener(GameEvents.GUI_ShowPop, QueueShowPop);
		Messenger.AddListener(GameEvents.Ball_EndOfLane, ShowQueued);
		
	}

	/// <summary>
	/// Each listener added in Start is removed with the same delegate, so a destroyed controller
	/// gets no further messages.
	/// </summary>
	void OnDestroy()
	{
		// Remove Events
		Messenger.RemoveListener(GameEvents.Pin_Strike, ShowStrikePop);
		Messenger.RemoveListener(GameEvents.Pin_Spare, ShowSparePop);
		Messenger.RemoveListener(GameEvents.Pin_Turkey, ShowTurkeyPop);
		Messenger.RemoveListener(GameEvents.Ball_GutterBall, ShowBallGutter);
		Messenger<string>.RemoveListener(GameEvents.GUI_ShowPop, QueueShowPop);
		Messenger.RemoveListener(GameEvents.Ball_EndOfLane, ShowQueued);
		

	}

	void ShowBallGutter()
	{
		// Skips the queue delay; -5 moves the pop 5 world units below the reference position.
		ShowPop("Gutterball", -5);
	}
	
	void ShowTurkeyPop()
	{
		QueueShowPop("TURKEY!");		
	}
	void ShowStrikePop()
	{
		Debug.Log("Roll Complete - showing Strike Pop.");
		QueueShowPop("STRIKE!");		
	}

	void ShowSparePop()
	{		
		Debug.Log("Roll Complete - showing Spare Pop.");
		QueueShowPop("Spare!");	
	}
	
	
	void ShowPop(string text)
	{
		ShowPop(text, 0f);
	}
	
	
	void ShowPop(string text, float yOffset)
	{
		Debug.Log("Showing Pop:" + text);
		// The reference is shifted before the TextAnimator is built because its constructor
		// records the current position as the pop's center; a zero offset skips both moves.
		if(yOffset !=0)
		{
			spriteTextRef.transform.position = new Vector3(
				spriteTextRef.transform.position.x,
				spriteTextRef.transform.position.y + yOffset,
				spriteTextRef.transform.position.z);	
		}

		TextAnimator animator = new TextAnimator (spriteTextRef);
		// Each of the two transitions and the hold animation is picked independently from its enum
		// type on every pop.
		TextAnimator.PopTransition inTrans = (TextAnimator.PopTransition)Common.RandomItem (typeof(TextAnimator.PopTransition));
		TextAnimator.PopTransition outTrans = (TextAnimator.PopTransition)Common.RandomItem (typeof(TextAnimator.PopTransition));
		TextAnimator.PopAnimation animation = (TextAnimator.PopAnimation)Common.RandomItem (typeof(TextAnimator.PopAnimation));

			animator.Set (text, inTrans, animation, outTrans);
			animator.Play ();
		// Moving the reference back by the same offset restores it for the next pop; the spawned
		// copy keeps its own position.
		if(yOffset !=0)
		{
			spriteTextRef.transform.position = new Vector3(
				spriteTextRef.transform.position.x,
				spriteTextRef.transform.position.y - yOffset,
				spriteTextRef.transform.position.z);		
		}
	}
	
	void QueueShowPop(string text)
	{
		QueueShowPop(text, 0f); 	
	}
	
	void QueueShowPop(string text, float yOffset)
	{
		// Every call starts its own coroutine, so pops queued close together each fire 1.25
		// seconds after their own call rather than replacing one another.
		StartCoroutine(ShowQueued(text, yOffset));
	}
	
	void ShowQueued()
	{
		// Shows the stored message only when popQueued is true and popMsg is non-empty, then
		// clears all three fields either way, so a stored message is shown at most once.
		if(popQueued && popMsg != string.Empty)
		{
			ShowPop(popMsg, popOffest);
		}
		popMsg = string.Empty;
		popOffest =0f;
		popQueued = false;
	}
	
	IEnumerator ShowQueued(string text, float yOffset)
	{
		yield return new WaitForSeconds(1.25f);
		ShowPop(text, yOffset);
	}
}

/*
 * Plays one text pop as a chain of EZAnimation steps on a copy of a reference object. The
 * constructor records the reference's position as the center; Set picks the in, hold and out
 * steps, and Play instantiates the copy, sets its SpriteText and starts the in step. Each step
 * passes the next as its completion callback: in, then hold, then out, then KillAfterFading, which
 * destroys the copy. Set must precede Play, which reads the chosen in transition and delegates.
 */
using UnityEngine;

public class TextAnimator
{
	#region public
	public enum PopTransition
	{
		Scale,
		Position
	}

	public enum PopAnimation
	{
		PunchScale, PunchPosition, Shake, Crash,
	}
	#endregion

	#region private
	/// <summary>
	/// The in step takes no EZAnimation because it acts on the freshly created copy held in _text.
	/// </summary>
	private delegate void Action();
	private bool _debug = false;
	private float inDelay =0;
	private float inDuration = 0.2f;
	private float bounceDelay =0;
	private float bounceDuration = 0.6f;
	private float outDelay = 0.45f;
	private float outDuration = 0.15f;
	/// <summary>
	/// World-unit distance for Position transitions: the copy starts this far left of center and
	/// leaves to this far right.
	/// </summary>
	private float xInOutDelta = 12;

	private float xCenter;
	private float yCenter;
	private float zCenter;

	private GameObject _spriteTextRef;
	private GameObject _text;
	private string _displayText;
	private PopTransition _inPopTrans;
	private Action _inTrans;
	/// <summary>
	/// Hold and out steps are completion delegates, so each receives the finished animation and
	/// takes its subject from it.
	/// </summary>
	private EZAnimation.CompletionDelegate _animTrans;
	private EZAnimation.CompletionDelegate _outTrans;
	#endregion
	
	public TextAnimator (GameObject refText)
	{
		_spriteTextRef = refText;
		xCenter = _spriteTextRef.transform.position.x;
		yCenter = _spriteTextRef.transform.position.y;
		zCenter = _spriteTextRef.transform.position.z;
		// When enabled, every delay and duration is lengthened by one second.
		if(_debug)
		{
			inDelay+=1;
			inDuration +=1;
			bounceDelay +=1;
			bounceDuration+=1;
			outDelay +=1;
			outDuration +=1;
		}
	}
	
	public void Set (string displayText, PopTransition inTransition, PopAnimation animation, PopTransition outTransition)
	{
		_displayText = displayText;
		_inPopTrans = inTransition;
		// Set only stores choices; nothing animates until Play.
		switch (inTransition) {
		case PopTransition.Scale:
			_inTrans = ScaleIn;
			break;
		case PopTransition.Position:
			_inTrans = PositionIn;
			break;
		default:
			_inTrans = ScaleIn;
			break;
		}

		switch (outTransition) {
		case PopTransition.Scale:
			_outTrans = ScaleOut;
			break;
		case PopTransition.Position:
			_outTrans = PositionOut;
			break;
		default:
			_outTrans = ScaleOut;
			break;
		}

		switch (animation) {
		case PopAnimation.PunchScale:
			_animTrans = RunPunchScale;
			break;
		case PopAnimation.PunchPosition:
			_animTrans = RunPunchPosition;
			break;
		case PopAnimation.Shake:
			_animTrans = RunShake;
			break;
		case PopAnimation.Crash:
			_animTrans = RunCrash;
			break;
		default:
			_animTrans = RunPunchScale;
			break;
		}
	}
	
	public void Play()
	{
		switch (_inPopTrans) {
		case PopTransition.Scale:
			// Scale starts the copy at the center; Position starts it xInOutDelta to the left so
			// PositionIn can slide it to the center.
			_text = (GameObject)GameObject.Instantiate (_spriteTextRef, new Vector3 (xCenter, yCenter, zCenter), Quaternion.identity);
			break;
		case PopTransition.Position:
			_text = (GameObject)GameObject.Instantiate (_spriteTextRef, new Vector3 (xCenter - xInOutDelta, yCenter, zCenter), Quaternion.identity);
			break;
		default:
			break;
		}
		_text.GetComponent<SpriteText>().Text = _displayText;
		// The copy is enabled before the in step starts.
		Common.Enable(_text, true);
		_inTrans ();
	}
	
	public  void RunPunchScale(EZAnimation target)
	{
		// Every hold animation uses bounceDuration and bounceDelay with StartFading as start
		// callback and _outTrans as completion, so the out step runs when it ends.
		PunchScale.Do((GameObject)target.GetSubject(), new Vector3(-1f, -1f, -1f), bounceDuration, bounceDelay, StartFading, _outTrans);
	}

	public void RunPunchPosition(EZAnimation target)
	{
		PunchPosition.Do((GameObject)target.GetSubject(), new Vector3(5f, 0, 0), bounceDuration, bounceDelay, StartFading, _outTrans );
	}

	public void RunPunchRotation(EZAnimation target)
	{
		PunchRotation.Do((GameObject)target.GetSubject(), new Vector3 (0, 0, 720), bounceDuration, bounceDelay, StartFading, _outTrans);
	}

	public void RunRotation(EZAnimation target)
	{
		Vector3 pos = new Vector3 (360, 360,360);
		
		AnimateRotation.Do((GameObject)target.GetSubject(), EZAnimation.ANIM_MODE.To,  pos, 
			EZAnimation.linear, bounceDuration,  bounceDelay, StartFading, _outTrans);
	}

	public void RunShake(EZAnimation target)
	{
		Vector3 pos = new Vector3 (0, 0.5f, 0);
		float duration = 6; //seems like a weird param to require
		Shake.Do((GameObject)target.GetSubject(),  pos,  duration , bounceDuration,  bounceDelay, StartFading, _outTrans);
	}

	public void RunCrash(EZAnimation target)
	{
		Vector3 pos = new Vector3 (1, 1, 0);

		Crash.Do((GameObject)target.GetSubject(), pos, bounceDuration, bounceDelay, StartFading, _outTrans);
	}

	public void PositionIn()
	{
		// Slides the copy to xCenter, keeping its y and z, then chains to the hold step.
		Vector3 pos = new Vector3 (xCenter, _text.transform.position.y, _text.transform.position.z);
		
		AnimatePosition.Do(_text, EZAnimation.ANIM_MODE.To, pos,
			EZAnimation.linear, inDuration, inDelay, StartFading, _animTrans);
	}
	
	public void PositionOut(EZAnimation target)
	{
		GameObject thisObject = ((GameObject )target.GetSubject ());
		// Slides to xInOutDelta right of the recorded center, then KillAfterFading destroys the
		// copy.
		Vector3 pos = new Vector3 (xCenter + xInOutDelta, thisObject.transform.position.y, thisObject.transform.position.z);
		
		AnimatePosition.Do(thisObject, EZAnimation.ANIM_MODE.To, pos,
			EZAnimation.linear, outDuration, outDelay, StartFading, KillAfterFading);
	}



	public void ScaleIn()
	{
		Vector3 start = new Vector3 (0, 0, 0);
		Vector3 end = new Vector3 (1, 1, 1);
		
		// Scales from zero to one over inDuration; completion runs the hold step chosen in Set.
		AnimateScale.Do(_text, EZAnimation.ANIM_MODE.By, start, end,
			EZAnimation.linear, inDuration, inDelay, StartFading, _animTrans );
	}

	public void ScaleOut(EZAnimation target)
	{
		Vector3 start = new Vector3 (1, 1, 1);
		Vector3 end = new Vector3 (0, 0, 0);
		
		// Scales from one to zero over outDuration after outDelay, then KillAfterFading destroys
		// the subject.
		AnimateScale.Do((GameObject)target.GetSubject(), EZAnimation.ANIM_MODE.By, start, end,
			EZAnimation.linear, outDuration, outDelay, StartFading, KillAfterFading);
	}
	#region private methods

	void StartFading(EZAnimation target)
	{}
	
	void DoneFading(EZAnimation target)
	{}
	
	/// <summary>
	/// Destroys the subject whether the animation reports a GameObject or a MonoBehaviour on one;
	/// anything else is only logged.
	/// </summary>
	void KillAfterFading(EZAnimation target)
	{
		object obj = target.GetSubject();
		if(obj is GameObject)
		{
			GameObject.Destroy((GameObject)obj);
		}
		else if(obj is MonoBehaviour)
		{
			GameObject.Destroy(((MonoBehaviour)obj).gameObject);
		}
		else
		{
			Debug.LogError ("NO GO or MonoBehavior found, unable to destroy."); 
		}
	}	
	#endregion
}

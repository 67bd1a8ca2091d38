// Stand-in for the EZ GUI plug-in: not the vendor's code, a small working replacement for the panels, texts,
// buttons, scroll list and tweens that the game uses. Transitions finish at once; tweens run on Time.time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EZTransition
{
	public delegate void OnTransitionEndDelegate(EZTransition transition);

	private OnTransitionEndDelegate _end;

	public void AddTransitionEndDelegate(OnTransitionEndDelegate del) { _end += del; }
	internal void End() { if (_end != null) _end(this); }
}

public class UIPanelBase : MonoBehaviour
{
	public delegate void TempTransitionDelegate(UIPanelBase panel, EZTransition transition);

	// Every live panel, in or out (FindObjectsOfType sees only active objects), for UIPanelManager.BringIn(name).
	internal static readonly List<UIPanelBase> All = new List<UIPanelBase>();

	private readonly Dictionary<string, EZTransition> _transitions = new Dictionary<string, EZTransition>();
	private readonly List<TempTransitionDelegate> _temp = new List<TempTransitionDelegate>();

	void Awake() { All.Add(this); }
	void OnDestroy() { All.Remove(this); }

	// Made on demand: "Bring In Forward", "Bring In Back", "Dismiss Forward", "Dismiss Back".
	public EZTransition GetTransition(string transName)
	{
		EZTransition t;
		if (!_transitions.TryGetValue(transName, out t))
			_transitions[transName] = t = new EZTransition();
		return t;
	}

	// Runs once, at the end of this panel's next transition.
	public void AddTempTransitionDelegate(TempTransitionDelegate del) { _temp.Add(del); }

	public void BringIn()
	{
		gameObject.active = true;
		Console.WriteLine("[panel] " + name + " in");
		EndTransition("Bring In Forward");
	}

	public void Dismiss()
	{
		gameObject.active = false;
		Console.WriteLine("[panel] " + name + " out");
		EndTransition("Dismiss Forward");
	}

	private void EndTransition(string transName)
	{
		EZTransition t = GetTransition(transName);
		t.End();
		TempTransitionDelegate[] temp = _temp.ToArray();
		_temp.Clear();
		foreach (TempTransitionDelegate del in temp)
			del(this, t);
	}
}

public class UIPanel : UIPanelBase
{
}

public class UIPanelManager : MonoBehaviour
{
	private static UIPanelManager _instance;

	public UIPanelBase initialPanel;

	// The live manager: the one that woke last, else one found in the scene.
	public static UIPanelManager instance
	{
		get
		{
			if (_instance == null)
				_instance = (UIPanelManager)FindObjectOfType(typeof(UIPanelManager));
			return _instance;
		}
	}

	public UIPanelBase CurrentPanel { get; private set; }

	void Awake() { _instance = this; }

	void Start()
	{
		if (initialPanel != null)
			BringInImmediate(initialPanel);
	}

	// Takes the current panel away (unless it is the one asked for) and brings the new one in.
	public void BringIn(UIPanelBase panel)
	{
		if (CurrentPanel != null && CurrentPanel != panel)
			CurrentPanel.Dismiss();
		CurrentPanel = panel;
		if (panel != null)
			panel.BringIn();
	}

	// A name is looked up among the live panels (active or not) by GameObject name; an unknown one changes nothing.
	public void BringIn(string panelName)
	{
		UIPanelBase panel = FindPanel(panelName);
		if (panel != null)
			BringIn(panel);
	}

	public void BringInImmediate(UIPanelBase panel) { BringIn(panel); }
	public void BringInImmediate(string panelName) { BringIn(panelName); }

	public void Dismiss()
	{
		UIPanelBase panel = CurrentPanel;
		CurrentPanel = null;
		if (panel != null)
			panel.Dismiss();
	}

	public void DismissImmediate() { Dismiss(); }

	private UIPanelBase FindPanel(string panelName)
	{
		foreach (UIPanelBase p in UIPanelBase.All)
			if (p != null && p.name == panelName)
				return p;
		Debug.LogWarning("UIPanelManager: no panel named " + panelName);
		return null;
	}
}

public class SpriteText : MonoBehaviour
{
	private string text = "";

	public string Text
	{
		get { return text; }
		set { if (text != value) Console.WriteLine("[text] " + name + ": " + value); text = value; }
	}
}

public class UIButton : MonoBehaviour
{
	private string text = "";
	public bool controlIsEnabled = true;

	public bool IsHidden { get; private set; }

	public string Text
	{
		get { return text; }
		set { if (text != value) Console.WriteLine("[text] " + name + ": " + value); text = value; }
	}

	public void Hide(bool hide)
	{
		IsHidden = hide;
		Console.WriteLine("[button] " + name + (hide ? " hidden" : " shown"));
	}
}

public class PackedSprite : MonoBehaviour
{
}

public class UIListItem : MonoBehaviour
{
	public string Text { get; set; }
	public object Data { get; set; }
}

public class UIScrollList : MonoBehaviour
{
	public readonly List<UIListItem> Items = new List<UIListItem>();

	// Makes an item from the prefab under the list, labelled with text.
	public UIListItem CreateItem(GameObject prefab, string text)
	{
		GameObject go = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
		go.transform.parent = transform;
		UIListItem item = go.GetComponent<UIListItem>();
		if (item == null)
			item = go.AddComponent<UIListItem>();
		item.Text = text;
		Items.Add(item);
		return item;
	}
}

// A tween of the subject's position, scale or rotation on Time.time. Either it goes from a start value to an end
// value (Animate*), or it moves by an offset that ends at zero, back where it started (Punch*, Shake, Crash).
public class EZAnimation
{
	public enum ANIM_MODE { To, By }

	public delegate void CompletionDelegate(EZAnimation anim);
	public delegate float Interpolator(float time, float start, float delta, float duration);

	public static float linear(float time, float start, float delta, float duration)
	{
		return duration <= 0 ? start + delta : start + delta * time / duration;
	}

	protected enum Prop { Position, Scale, Rotation }

	// Set by the Do methods: the end value from the start value, or the offset at progress 0..1.
	protected Func<Vector3, Vector3> end;
	protected Func<float, Vector3> offset;
	protected Interpolator interp = linear;
	protected Vector3? from;

	private GameObject _subject;
	private Prop _prop;
	private float _duration, _delay, _startTime;
	private bool _started;
	private CompletionDelegate _onStart, _onDone;
	private Vector3 _from, _to;

	public object GetSubject() { return _subject; }

	protected static float Sin(double x) { return (float)Math.Sin(x); }

	// Out towards magnitude and back, a fading wobble.
	protected static Func<float, Vector3> Punch(Vector3 magnitude) { return p => magnitude * (Sin(p * Math.PI * 3) * (1 - p)); }

	// Starts now if there is no delay; the rest runs from a runner on the subject, so destroying the subject stops it.
	protected EZAnimation Run(GameObject subject, Prop prop, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		_subject = subject;
		_prop = prop;
		_duration = duration;
		_delay = delay;
		_onStart = startDel;
		_onDone = del;
		_startTime = Time.time;
		if (!Step())
		{
			EZAnimationRunner runner = subject.GetComponent<EZAnimationRunner>();
			if (runner == null)
				runner = subject.AddComponent<EZAnimationRunner>();
			runner.Add(this);
		}
		return this;
	}

	// Advances to the current time; true once finished.
	internal bool Step()
	{
		float t = Time.time - _startTime - _delay;
		if (t < 0)
			return false;
		if (!_started)
		{
			_started = true;
			_from = from ?? Get();
			if (end != null)
				_to = end(_from);
			if (_onStart != null)
				_onStart(this);
		}
		float p = _duration > 0 ? Math.Min(1f, t / _duration) : 1f;
		if (offset != null)
			Set(p >= 1 ? _from : _from + offset(p));
		else
			Set(p >= 1 ? _to : _from + (_to - _from) * interp(p, 0, 1, 1));
		if (p < 1)
			return false;
		if (_onDone != null)
			_onDone(this);
		return true;
	}

	private Vector3 Get()
	{
		Transform t = _subject.transform;
		return _prop == Prop.Position ? t.position : _prop == Prop.Scale ? t.localScale : t.localEulerAngles;
	}

	private void Set(Vector3 v)
	{
		Transform t = _subject.transform;
		if (_prop == Prop.Position)
			t.position = v;
		else if (_prop == Prop.Scale)
			t.localScale = v;
		else
			t.localEulerAngles = v;
	}
}

internal class EZAnimationRunner : MonoBehaviour
{
	private readonly List<EZAnimation> _running = new List<EZAnimation>();

	internal void Add(EZAnimation a) { _running.Add(a); }

	void Update()
	{
		foreach (EZAnimation a in _running.ToArray())
		{
			if (this == null)
				return;	// a completion destroyed the subject
			if (a.Step())
				_running.Remove(a);
		}
	}
}

public class AnimatePosition : EZAnimation
{
	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 pos, Interpolator interp, float duration,
		float delay, CompletionDelegate startDelegate, CompletionDelegate del)
	{
		var a = new AnimatePosition { end = v => mode == ANIM_MODE.To ? pos : v + pos, interp = interp ?? linear };
		return (AnimatePosition)a.Run(sub, Prop.Position, duration, delay, startDelegate, del);
	}
}

public class AnimateRotation : EZAnimation
{
	public static AnimateRotation Do(GameObject sub, ANIM_MODE mode, Vector3 angle, Interpolator interp, float duration,
		float delay, CompletionDelegate startDelegate, CompletionDelegate del)
	{
		var a = new AnimateRotation { end = v => mode == ANIM_MODE.To ? angle : v + angle, interp = interp ?? linear };
		return (AnimateRotation)a.Run(sub, Prop.Rotation, duration, delay, startDelegate, del);
	}
}

public class AnimateScale : EZAnimation
{
	// Goes from start to end whatever the mode.
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 start, Vector3 end, Interpolator interp,
		float duration, float delay, CompletionDelegate startDelegate, CompletionDelegate del)
	{
		var a = new AnimateScale { from = start, end = v => end, interp = interp ?? linear };
		return (AnimateScale)a.Run(sub, Prop.Scale, duration, delay, startDelegate, del);
	}
}

public class PunchPosition : EZAnimation
{
	public static PunchPosition Do(GameObject sub, Vector3 magnitude, float duration, float delay,
		CompletionDelegate startDelegate, CompletionDelegate del)
	{
		return (PunchPosition)new PunchPosition { offset = Punch(magnitude) }.Run(sub, Prop.Position, duration, delay, startDelegate, del);
	}
}

public class PunchScale : EZAnimation
{
	public static PunchScale Do(GameObject sub, Vector3 magnitude, float duration, float delay,
		CompletionDelegate startDelegate, CompletionDelegate del)
	{
		return (PunchScale)new PunchScale { offset = Punch(magnitude) }.Run(sub, Prop.Scale, duration, delay, startDelegate, del);
	}
}

public class PunchRotation : EZAnimation
{
	public static PunchRotation Do(GameObject sub, Vector3 magnitude, float duration, float delay,
		CompletionDelegate startDelegate, CompletionDelegate del)
	{
		return (PunchRotation)new PunchRotation { offset = Punch(magnitude) }.Run(sub, Prop.Rotation, duration, delay, startDelegate, del);
	}
}

public class Shake : EZAnimation
{
	public static Shake Do(GameObject sub, Vector3 magnitude, float oscillations, float duration, float delay,
		CompletionDelegate startDelegate, CompletionDelegate del)
	{
		var a = new Shake { offset = p => magnitude * Sin(p * oscillations * 2 * Math.PI) };
		return (Shake)a.Run(sub, Prop.Position, duration, delay, startDelegate, del);
	}
}

public class Crash : EZAnimation
{
	// A fading jolt, different on each axis but the same every run.
	public static Crash Do(GameObject sub, Vector3 magnitude, float duration, float delay,
		CompletionDelegate startDelegate, CompletionDelegate del)
	{
		var a = new Crash { offset = p => new Vector3(magnitude.x * Sin(p * 37), magnitude.y * Sin(p * 53 + 1), magnitude.z * Sin(p * 71 + 2)) * (1 - p) };
		return (Crash)a.Run(sub, Prop.Position, duration, delay, startDelegate, del);
	}
}

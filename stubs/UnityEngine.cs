// Stand-in for the Unity engine (UnityEngine): not the engine, a small player loop that the host and tests drive.
// This file: objects, components, the scene registry and the player loop. Values and services: UnityEngineTypes.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; } = "";

		// Destroyed objects count as null, as in Unity.
		internal static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !Alive(a), bNull = !Alive(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// A GameObject goes with its children at once; a component alone.
		public static void Destroy(Object obj)
		{
			if (!Alive(obj))
				return;
			if (obj is GameObject)
				Player.DestroyTree((GameObject)obj);
			else if (obj is Component && !(obj is Transform))
				Player.DestroyComponent((Component)obj);
			else
				obj.destroyed = true;
		}

		// Done once that much stepped time has passed.
		public static void Destroy(Object obj, float seconds) { Player.DestroyLater(obj, seconds); }

		// Clones a GameObject (or a component's GameObject) with its children; "<name>(Clone)" at position.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component comp = original as Component;
			GameObject source = (object)comp != null ? comp.gameObject : (GameObject)original;
			var originals = new List<Component>();
			var copies = new List<Component>();
			GameObject clone = Player.CloneTree(source, null, originals, copies);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			foreach (Component c in copies)
				Player.AwakeOrHold(c);
			return (object)comp != null ? (Object)copies[originals.IndexOf(comp)] : clone;
		}

		// Only objects active in the hierarchy are found, as in Unity.
		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Player.Live.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.Where(type.IsInstanceOfType)).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _active = true;

		public GameObject(string name)
		{
			this.name = name;
			Player.Live.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool active { get { return _active; } set { _active = value; } }

		// Active itself and all its parents: only then do its behaviours update.
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.parent)
					if (!t.gameObject._active)
						return false;
				return true;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Player.AwakeOrHold(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

		// "name": the first live object so named, active or not. "a/b/c": a live "a", then children "b", "c".
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Player.Live.ToArray())
			{
				if (go.name != parts[0])
					continue;
				Transform t = Transform.Follow(go.transform, parts, 1);
				if ((object)t != null)
					return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awakened;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return (object)gameObject != null ? gameObject.transform : null; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public override string name
		{
			get { return (object)gameObject != null ? gameObject.name : base.name; }
			set { if ((object)gameObject != null) gameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>() where T : class { return (object)gameObject != null ? gameObject.GetComponent<T>() : null; }
		public Component GetComponent(Type type) { return (object)gameObject != null ? gameObject.GetComponent(type) : null; }
		public T[] GetComponents<T>() where T : class { return (object)gameObject != null ? gameObject.GetComponents<T>() : new T[0]; }

		// The copy for a clone of its GameObject: same field values, lifecycle not yet run.
		internal Component CloneFor(GameObject go)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			c.awakened = false;
			if (c is MonoBehaviour)
				((MonoBehaviour)c).started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }

		// Calls the named method (private allowed) once that much stepped time has passed; 0 means next frame.
		public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time); }

		// Runs the routine at once up to its first yield; it then resumes in later frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Player.Advance(co);
			if (!co.done)
				Player.coroutines.Add(co);
			return co;
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		private readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		// World position is the parent's position plus localPosition (no rotation or scale).
		public Vector3 position
		{
			get { return (object)_parent != null ? _parent.position + localPosition : localPosition; }
			set { localPosition = (object)_parent != null ? value - _parent.position : value; }
		}

		// Keeps the world position, as Unity does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform p)
		{
			if ((object)_parent != null)
				_parent._children.Remove(this);
			_parent = p;
			if ((object)p != null)
				p._children.Add(this);
		}

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		// Follows "a/b/c" down through the children by name.
		public Transform FindChild(string path) { return Follow(this, path.Split('/'), 0); }

		internal static Transform Follow(Transform t, string[] parts, int i)
		{
			if (i == parts.Length)
				return t;
			foreach (Transform child in t._children)
			{
				if (child.name != parts[i])
					continue;
				Transform found = Follow(child, parts, i + 1);
				if ((object)found != null)
					return found;
			}
			return null;
		}

		internal void CopyFrom(Transform t)
		{
			localPosition = t.localPosition;
			localScale = t.localScale;
			localEulerAngles = t.localEulerAngles;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int resumeFrame;
		internal double resumeTime;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Player
	{
		public const float FrameTime = 1f / 30f;
		const double Eps = 1e-4;

		public static Action<string> SceneBuilder;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public int frame;
			public double time;
		}

		internal static readonly List<GameObject> Live = new List<GameObject>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, double>> laterDestroys = new List<KeyValuePair<Object, double>>();
		private static readonly List<Component> heldAwakes = new List<Component>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static int building;
		internal static int frame;
		internal static double now;
		internal static string pendingLevel;

		// Runs build; Awake of components added meanwhile is held until it returns, then run in the order added.
		public static void Build(Action build)
		{
			building++;
			try
			{
				build();
			}
			finally
			{
				building--;
			}
			if (building > 0)
				return;
			while (heldAwakes.Count > 0)
			{
				Component c = heldAwakes[0];
				heldAwakes.RemoveAt(0);
				if (!c.destroyed)
					RunAwake(c);
			}
		}

		// One frame each: time; Start; Update; coroutines; due Invokes; timed Destroys; pending LoadLevel; input cleared.
		public static void Step(int frames = 1)
		{
			for (int n = 0; n < frames; n++)
			{
				frame++;
				now = frame * (double)FrameTime;
				try
				{
					MonoBehaviour[] behaviours = Live.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).ToArray();
					foreach (MonoBehaviour b in behaviours)
						if (!b.started && Runs(b))
						{
							b.started = true;
							Call(b, "Start");
						}
					foreach (MonoBehaviour b in behaviours)
						if (b.started && Runs(b))
							Call(b, "Update");
					foreach (Coroutine co in coroutines.ToArray())
						if (Due(co))
							Advance(co);
					coroutines.RemoveAll(co => co.done);
					foreach (Invocation inv in invokes.ToArray())
						if (frame >= inv.frame && now >= inv.time - Eps)
						{
							invokes.Remove(inv);
							if (!inv.owner.destroyed)
								Call(inv.owner, inv.method, true);
						}
					foreach (var d in laterDestroys.ToArray())
						if (now >= d.Value - Eps)
						{
							laterDestroys.Remove(d);
							Object.Destroy(d.Key);
						}
					if (pendingLevel != null)
						LoadPendingLevel();
				}
				finally
				{
					Input.Clear();
				}
			}
		}

		// Steps frames until that much time has passed.
		public static void Wait(float seconds)
		{
			double until = now + seconds;
			while (now < until - Eps)
				Step();
		}

		// Destroys every live object (OnDestroy runs) and drops invokes, coroutines, pending load, input and the
		// quit flag; time, frame count and the Random seed start over. Settings (Screen, PlayerPrefs ...) stay.
		public static void Reset()
		{
			foreach (GameObject go in Live.ToArray())
				if ((object)go.transform.parent == null)
					DestroyTree(go);
			foreach (GameObject go in Live)	// made by an OnDestroy meanwhile: gone too, without OnDestroy
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			Live.Clear();
			invokes.Clear();
			coroutines.Clear();
			laterDestroys.Clear();
			heldAwakes.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
			Application.HasQuit = false;
			Input.Clear();
			frame = 0;
			now = 0;
			Random.Reseed();
		}

		private static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
		}

		private static void LoadPendingLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in Live.ToArray())
				if ((object)go.transform.parent == null)
					DestroyTree(go);
			Application.loadedLevelName = level;
			Build(() =>
			{
				if (SceneBuilder != null)
					SceneBuilder(level);
			});
		}

		internal static void AwakeOrHold(Component c)
		{
			if (building > 0)
				heldAwakes.Add(c);
			else
				RunAwake(c);
		}

		private static void RunAwake(Component c)
		{
			if (c.awakened)
				return;
			c.awakened = true;
			Call(c, "Awake");
		}

		// Calls a parameterless method by name (private ones too, up the class chain); exceptions pass through.
		private static void Call(Component target, string method, bool required = false)
		{
			Type type = target.GetType();
			var key = (type, method);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null)
			{
				if (required)
					Console.WriteLine("Error: " + type.Name + " has no method " + method + " to invoke");
				return;
			}
			try
			{
				m.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, frame = frame + 1, time = now + delay });
		}

		internal static void DestroyLater(Object obj, float seconds)
		{
			if (!ReferenceEquals(obj, null))
				laterDestroys.Add(new KeyValuePair<Object, double>(obj, now + seconds));
		}

		private static bool Due(Coroutine co)
		{
			if (co.done || co.owner.destroyed || ((object)co.owner.gameObject != null && co.owner.gameObject.destroyed))
			{
				co.done = true;
				return false;
			}
			return frame >= co.resumeFrame && now >= co.resumeTime - Eps;
		}

		// Runs the routine to its next yield and notes when it resumes.
		internal static void Advance(Coroutine co)
		{
			if (!co.routine.MoveNext())
			{
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			co.resumeFrame = frame + 1;
			co.resumeTime = y is WaitForSeconds ? now + ((WaitForSeconds)y).seconds : 0;
		}

		internal static void DestroyTree(GameObject go)
		{
			if (go.destroyed)
				return;
			if ((object)go.transform.parent != null)
				go.transform.SetParent(null);
			DestroySubtree(go);
		}

		private static void DestroySubtree(GameObject go)
		{
			go.destroyed = true;
			Live.Remove(go);
			foreach (Component c in go.components.ToArray())
			{
				c.destroyed = true;
				if (c.awakened)
					Call(c, "OnDestroy");
			}
			foreach (Transform child in go.transform)
				DestroySubtree(child.gameObject);
		}

		internal static void DestroyComponent(Component c)
		{
			c.destroyed = true;
			if ((object)c.gameObject != null)
				c.gameObject.components.Remove(c);
			if (c.awakened)
				Call(c, "OnDestroy");
		}

		// Copies source and its children (each component by MemberwiseClone), noting originals and copies in order.
		internal static GameObject CloneTree(GameObject source, Transform parent, List<Component> originals, List<Component> copies)
		{
			var go = new GameObject(source.name);
			go.active = source.active;
			go.transform.CopyFrom(source.transform);
			go.transform.SetParent(parent);
			originals.Add(source.transform);
			copies.Add(go.transform);
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = c.CloneFor(go);
				go.components.Add(copy);
				originals.Add(c);
				copies.Add(copy);
			}
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, go.transform, originals, copies);
			return go;
		}
	}
}

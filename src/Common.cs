using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Small helpers shared by the scripts: scene look-ups, showing/hiding, moving, formatting, picking.
/// </summary>
public static class Common
{
	/// <summary>
	/// Fixed seed, so runs repeat.
	/// </summary>
	public static readonly System.Random Rand = new System.Random(1);

	/// <summary>
	/// Points of the running total at which each ball / alley unlocks (index = item). Ball and alley
	/// thresholds lie at least one 300 game apart, so each unlock gets the dialog to itself.
	/// </summary>
	public static class Const
	{
		public static readonly int[] NewBallThresholds = { 0, 300, 600, 1000, 1500, 2500 };
		public static readonly int[] NewAlleyThresholds = { 0, 2000, 3000 };
	}

	/// <summary>
	/// The component on the named scene object, or null when the object or component is missing.
	/// </summary>
	public static T FindComponent<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			return null;
		}
		return go.GetComponent<T>();
	}

	public static SpriteText FindSpriteText(string name)
	{
		return FindComponent<SpriteText>(name);
	}

	public static void Activate(GameObject go, bool active)
	{
		if (go != null)
		{
			go.active = active;
		}
	}

	/// <summary>
	/// Turns the object's renderer and behaviours on or off (the object stays active).
	/// </summary>
	public static void Enable(GameObject go, bool enabled)
	{
		if (go == null)
		{
			return;
		}
		if (go.renderer != null)
		{
			go.renderer.enabled = enabled;
		}
		foreach (Behaviour b in go.GetComponents<Behaviour>())
		{
			b.enabled = enabled;
		}
	}

	public static void MoveLocalX(GameObject go, float x)
	{
		if (go != null)
		{
			Vector3 p = go.transform.localPosition;
			go.transform.localPosition = new Vector3(x, p.y, p.z);
		}
	}

	public static void MoveLocalZ(GameObject go, float z)
	{
		if (go != null)
		{
			Vector3 p = go.transform.localPosition;
			go.transform.localPosition = new Vector3(p.x, p.y, z);
		}
	}

	/// <summary>
	/// Thousands separators, capped: FormatCost(1234, 1000000) is "1,234", FormatCost(5000, 1000) "1,000".
	/// </summary>
	public static string FormatCost(int amount, int cap)
	{
		return Math.Min(amount, cap).ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string FormatScore(int score)
	{
		return score.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The int value of a random member of the enum type.
	/// </summary>
	public static int RandomItem(Type enumType)
	{
		Array values = Enum.GetValues(enumType);
		return Convert.ToInt32(values.GetValue(UnityEngine.Random.Range(0, values.Length)));
	}

	/// <summary>
	/// A random element of a non-empty array.
	/// </summary>
	public static object RandomItem(Array items)
	{
		return items.GetValue(UnityEngine.Random.Range(0, items.Length));
	}
}

using UnityEngine;

/// <summary>
/// Analytics: hands events to the Android Flurry plug-in.
/// </summary>
public static class FlurryHelper
{
	public static void TrackEvent(string name)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass flurry = new AndroidJavaClass("com.dordetra.unity.ad.SBSFlurry"))
				{
					flurry.CallStatic("TrackEvent", jo, name);
				}
			}
		}
	}
}

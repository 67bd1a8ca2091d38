/*
 * Shows ads in two ways: interstitials go to the NativeXUtils instance, and the banner is shown or
 * hidden by CallPlugin, which fetches the current Android activity from UnityPlayer and passes it
 * to a static method of the ad plug-in class.
 */
using UnityEngine;

/// <summary>
/// Ads: interstitials through NativeX, the banner through the Android ad plug-in.
/// </summary>
public static class AdManager
{
	public static void ShowInterstitial(string placement)
	{
		// With no NativeXUtils instance in the scene, the interstitial request is dropped without
		// a message.
		if (NativeXUtils.Instance != null)
		{
			NativeXUtils.Instance.ShowInterstitial(placement);
		}
	}

	public static void ShowBanner()
	{
		CallPlugin("ShowBanner");
	}

	public static void HideBanner()
	{
		CallPlugin("HideBanner");
	}

	private static void CallPlugin(string method)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass ads = new AndroidJavaClass("com.dordetra.unity.ad.SBSAds"))
				{
					ads.CallStatic(method, jo);
				}
			}
		}
	}
}

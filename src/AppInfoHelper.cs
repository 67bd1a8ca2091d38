/*
 * Asks an Android Java helper class for the app version, passing the current Unity activity, and
 * appends an Android suffix, so a returned 1.2 becomes "1.2 (Android)".
 */
using UnityEngine;

public class AppInfoHelper 
{
	public static string GetVersion()
	{
		string sVersion = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
				using (AndroidJavaObject appInfo = new AndroidJavaClass("com.dordetra.unity.ad.SBSAppInfo"))
				{
					sVersion = string.Format("{0} (Android)", appInfo.CallStatic<string>("GetVersion", jo) );
				}
            }
        }
		
		return sVersion;
	}
}

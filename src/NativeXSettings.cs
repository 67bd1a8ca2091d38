/*
 * Static settings passed to the NativeX Android and iOS setup objects, plus the placement names
 * used when fetching and showing interstitials.
 */
using UnityEngine;

public static class NativeXSettings
{
    public static int     AppId      = 0;
	public static string  AppName    = "Let's Bowl Deluxe";
	public static string  PackageName    = "com.dordetra.letsbowlnx";
	public static string  Publisher  = "SolveDor";
}

public static class NativeXAdPlacementKeys
{
    public static string GAMEPLAY = "GAMEPLAY";
    public static string ENDOFGAME = "ENDOFGAME";
}

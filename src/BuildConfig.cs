/*
 * Holds the settings for one build: debug flag, distribution channel, platform, edition, names,
 * bundle identifier and version numbers. The static factories create a config and fill in a
 * preset. The six-argument Android factory starts from the two-argument one and adds naming and
 * version fields. GetConfig sets only platform, channel, edition and debug, leaving the strings
 * null and VersionCode zero.
 */
using UnityEngine;

public class BuildConfig  {

	public BuildConfig ()
	{
	}
	
	public bool IsDebug {get;set;}
	
	public DistributionChannel Channel{ get; set; }
	
	public Platform BuildPlatform {get;set;}
	
	public ProductEdition Edition {get;set;}
	
	public string BuildPath {get; set;}
	
	public string BuildName {get; set;}
	
	public string ProductName {get; set;}
	 
	public string BundleIdentifier {get; set;}
	
	public string BaseBundleVersion {get; set;}
	
	/// <summary>
	/// Returns BaseBundleVersion unchanged for every platform; with no setter, it stays null until
	/// BaseBundleVersion is set.
	/// </summary>
	public string PlatfromBundleVersion {
		
		get{ 
			return BaseBundleVersion;
		}
	}
	
	public string ShortVersionNumber {get; set;}
	
	public int VersionCode {get; set;}
	
	public static BuildConfig GetiOSConfig(bool debug)
	{
		BuildConfig config = new BuildConfig();
		config.Channel = DistributionChannel.iOS;
		config.BuildPlatform = Platform.iOS;
		config.IsDebug = debug;
		config.Edition = ProductEdition.Deluxe;
		return config;
	}
	
	/// <summary>
	/// Unlike the iOS factory, this one leaves Channel at the enum's default value.
	/// </summary>
	public static BuildConfig GetAndroidConfig(bool debug)
	{
		BuildConfig config = new BuildConfig();
		config.BuildPlatform = Platform.Android;
		config.IsDebug = debug;
		config.Edition = ProductEdition.Deluxe;
		return config;
	}
	
	public static BuildConfig GetAndroidConfig(bool debug, DistributionChannel channel, string productName, string bundleIdentifier, string bundleVersion, int versionCode)
	{
		BuildConfig config = GetAndroidConfig(debug);
		config.ProductName = productName;
		// BuildName is given the same value as ProductName.
		config.BuildName = productName;
		config.Channel = channel;
		config.BundleIdentifier = bundleIdentifier;
		config.BaseBundleVersion = bundleVersion;
		config.VersionCode = versionCode;
		return config;
	}
	
	

	public static BuildConfig GetConfig(Platform platform, DistributionChannel channel, ProductEdition prodType, bool debug)
	{
		BuildConfig config = new BuildConfig();
		
		config.BuildPlatform = platform;
		config.Channel = channel;
		config.Edition = prodType;
		config.IsDebug = debug;
		
		return config;
	}
}

/// <summary>
/// Names of the events handed to FlurryHelper.TrackEvent.
/// </summary>
public static class AnalyticsEvents
{
	public const string NativeX_FailedFeatureLoad = "NativeX_FailedFeatureLoad";
	public const string NativeX_FailedInitialize = "NativeX_FailedInitialize";
	public const string NativeX_FailedInterstitialLoad = "NativeX_FailedInterstitialLoad";
}

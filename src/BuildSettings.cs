/// <summary>
/// What this build is: the Android Deluxe build for the NX partner.
/// </summary>
public static class BuildSettings
{
	public static ProductVersion Version { get; set; } = ProductVersion.Deluxe;
	public static ProductPartner Partner { get; set; } = ProductPartner.NX;
	public static Platform Platform { get; set; } = Platform.Android;
}

/// <summary>
/// Declares one private static key name and no methods or other members.
/// </summary>
public class iOSPrefsHandler
{
	private static string icloudKey = "iCloudSupport";
}

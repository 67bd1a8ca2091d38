/// <summary>
/// Lists ten platforms, numbered 0 to 9 in declaration order.
/// </summary>
public enum Platform
{
	iOS,
	iPhone,
	WebPlayer,
	iPad,
	iPhoneRetina,
	Standalone,
	Android,
	FlashPlayer,
	NaCl,
	iPadRetina
}

/// <summary>
/// Lists seven channels, with None as 0, the default for an unset field.
/// </summary>
public enum DistributionChannel
{
	None,
	GooglePlay,
	Amazon,
	DroidOther,
	iOS,
	MacAppStore,
	Nook
}

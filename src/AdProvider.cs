/// <summary>
/// Lists ad sources; None is 0, the default for an unset field.
/// </summary>
public enum AdProvider
{
	None,
	NativeX,
	Flurry
}

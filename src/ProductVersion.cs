/// <summary>
/// Lite is 0 and Deluxe is 1, with int given explicitly as underlying type.
/// </summary>
public enum ProductVersion : int
{
	Lite,
	Deluxe
}

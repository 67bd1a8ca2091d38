/// <summary>
/// Lists two editions, with Lite as 0 and Deluxe as 1.
/// </summary>
public enum ProductEdition
{
	Lite,
	Deluxe
}

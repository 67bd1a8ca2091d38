/// <summary>
/// Values are explicit and out of order; no name has 1, UEditor is 5.
/// </summary>
public enum ProductPlatform
{
	iOS,
	Android = 2,
	Windows = 3,
	OSX = 4,
	Web = 6,
	UEditor = 5
}

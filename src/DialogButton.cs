/// <summary>
/// Lists dialog buttons; None comes first, so it is the default value 0.
/// </summary>
public enum DialogButton
{
	None,
	OK,
	Cancel,
	Yes,
	No
}

/// <summary>
/// Lists partners, with None as 0 and NX last as 3.
/// </summary>
public enum ProductPartner
{
	None,
	Toshiba,
	Amazon,
	NX
}

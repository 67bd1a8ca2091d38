/// <summary>
/// Values are explicit and not in declaration order: Perfection is 4, Deuce 5.
/// </summary>
public enum NotableGame : int
{
	CleanGame = 1,
	Hardway200 = 2,
	TwoHundy = 3,
	Deuce = 5,
	Perfection = 4
}

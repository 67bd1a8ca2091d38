/// <summary>
/// Bonus bucks paid for marks.
/// </summary>
public static class CommerceSettings
{
	public static int StrikeBonus = 10;
	public static int SpareBonus = 5;
}

/// <summary>
/// Ball is set to 1, so Alley is 2 and no name has 0.
/// </summary>
public enum IAPType
{
    Ball = 1,
    Alley
}

/// <summary>
/// Quality grades of captains, sailors and items.
/// </summary>
public enum Quality
{
    PURPLE = 4,
    YELLOW = 5,
}

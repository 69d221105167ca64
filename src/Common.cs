/// <summary>
/// The separators of the list fields in the data tables.
/// </summary>
public static class Common
{
    public const char DOLLAR = '$';
    public const char SEMICOLON = ';';
}

/// <summary>港口种类</summary>
public enum HarbourType
{
    /// <summary>
    /// Starts at 1, so a default zero value matches no member.
    /// </summary>
    NORMAL = 1,
}

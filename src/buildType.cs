/// <summary>建筑大类</summary>
public enum buildType
{
    /// <summary>
    /// Values are implicit: Mine is 0, Function 1 and Other 2.
    /// </summary>
    Mine,
    Function,
    Other,
}

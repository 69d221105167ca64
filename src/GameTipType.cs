/// <summary>
/// Tip codes (Data/tips) the client shows on its own checks.
/// </summary>
public static class GameTipType
{
    /// <summary>The captain's nationality differs from the ship's.</summary>
    public const ushort NATIONALITY_IS_DIFF = 9101;
}

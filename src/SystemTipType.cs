/// <summary>
/// System points the client reports for a user's choice (AccountControl.ApplySendSystemPoint).
/// </summary>
public enum SystemTipType : byte
{
    GreeRule = 190,
}

/// <summary>
/// The state of a function (byte on the wire); a function the server does not list is Open.
/// </summary>
public enum FunctionShieldState : byte
{
    Close = 0,
    Open = 1,
    OPENED = 1,
}

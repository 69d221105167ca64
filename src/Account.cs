/// <summary>
/// The login account of this device (AccountControl): its id from the login server, name, GM flag and location.
/// </summary>
public class Account
{
    public uint id;
    public string name = string.Empty;
    public byte isGM;
    public string latitude = string.Empty;
    public string longitude = string.Empty;
}

/// <summary>
/// The state of one day of the sign-in calendar.
/// </summary>
public enum RegistrationState : byte
{
    NoRegist = 0,
}

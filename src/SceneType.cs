/// <summary>
/// The moment a role's data is reported to a channel SDK (RoleData).
/// </summary>
public enum SceneType
{
}

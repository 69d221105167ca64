/// <summary>
/// Plain data holder for an id, a name and m_type.
/// </summary>
public class Vk_Player {
    public int id;
    public string name;
    public string m_type;
}

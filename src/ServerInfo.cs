/// <summary>
/// Describes one selectable server: ids, name, address, port, two status values and whether the
/// account has a role there.
/// </summary>
public class ServerInfo
{
    public int index;
    public int Logicid;
    public string Logicname;
    public string Logicip;
    public ushort LogicPort;
    public int Status1;
    public ServerState Status2;
    public bool isHaveRole;
}

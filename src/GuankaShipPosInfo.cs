/// <summary>
/// Plain data row: an id and name with five position ids.
/// </summary>
public class GuankaShipPosInfo
{
    public int id;
    public string name;
    public int pos1ID;
    public int pos2ID;
    public int pos3ID;
    public int pos4ID;
    public int pos5ID;
}

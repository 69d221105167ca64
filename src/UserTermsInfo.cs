/// <summary>
/// Plain data record of five public fields with no behaviour.
/// </summary>
public class UserTermsInfo
{
    public int id;
    public string name;
    public int typeId;
    public int clientTypeId;
    public int use;
}

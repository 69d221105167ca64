/// <summary>
/// Plain data record about opening a building; limitType starts at 1 unless it is assigned.
/// </summary>
public class ConstructionOpenInfo
{

    public int id;
    public string name;
    public int lv;
    public string notice;

	public int limitType = 1;

	public ConstructionOpenInfo()
	{
		
	}

}

/// <summary>
/// 国家信息（Data/nation）
/// </summary>
public class NationInfo
{
    public int id;
    public string name = string.Empty;
    //国旗图标
    public string icon = string.Empty;
}

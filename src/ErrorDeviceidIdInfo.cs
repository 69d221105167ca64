/// <summary>
/// 绑定手机错误数据信息
/// </summary>
public class ErrorDeviceidIdInfo
{
    /// <summary>
    /// The only field; instances hold data and have no behaviour.
    /// </summary>
    public string id;
}

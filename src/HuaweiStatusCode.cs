/// <summary>
/// Result codes where pay success is 0, while init and login success are 1.
/// </summary>
public class HuaweiStatusCode {
    
    // 初始化状态
    public const int INIT_SUCCESS = 1;
    public const int INIT_FAIL = 0;
    
    // 登录状态
    public const int LOGIN_SUCESS = 1;
    public const int LOGIN_FAIL = 0;
    
    // 支付状态
    public const int PAY_SUCESS = 0;
    
}

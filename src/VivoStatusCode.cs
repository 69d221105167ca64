/// <summary>
/// Integer codes compared with the code field of vivo payment callbacks. PaySuccess and PayCanel
/// are aliases of the two uppercase constants.
/// </summary>
public class VivoStatusCode {
    /**
     * 支付成功
     */
    public const int PAYMENT_SUCCESS = 9000;
    /**
     * 支付取消
     */
    public const int PAYMENT_ERROR_CANCEL = 6001;

    public const int PaySuccess = PAYMENT_SUCCESS;//支付成功
    public const int PayFail = 4006;//支付失败
    public const int PayCanel = PAYMENT_ERROR_CANCEL;//用户取消
    public const int Paying = 6000;//支付中，此时CP可以查询支付状态


}

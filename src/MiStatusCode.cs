
/// <summary>
/// Defines integer status codes as constants, most in PAYMENT and GAMECENTER pairs that share one
/// value; for example, both cancel constants equal -12. Values also repeat across different
/// meanings: -103 marks both a missing account and a failed logout, and -104 both a password error
/// and a successful logout. Because of this, a switch over these constants cannot hold two equal
/// case labels, and a received code cannot be mapped back to one name.
/// </summary>
public class MiStatusCode
{
    /** 充值见证支付成功返回信息 */
    public const int MI_XIAOMI_PAYMENT_SUCCESS = 0;
    /** 渠道活动得分支付成功返回信息 */
    public const int MI_XIAOMI_GAMECENTER_SUCCESS = 0;
    /** 充值见证取消支付返回信息 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CANCEL = -12;
    /** 渠道活动得分取消支付返回信息 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CANCEL = -12;
    /** 充值见证支付失败 */
    public const int MI_XIAOMI_PAYMENT_ERROR_API_FAILED_TO_EXECUTE = -107;
    /** 渠道活动得分支付失败 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_API_FAILED_TO_EXECUTE = -107;
    /** 充值见证调用SDK异常返回信息 */
    public const int MI_XIAOMI_PAYMENT_ERROR_MITALK_API_EXCEPTION = -108;
    /** 充值见证联网处理中返回信息，无需重复请求 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CALL_API_REPEATED = -109;
    /** 充值见证支付失败返回信息(有未完成的支付) */
    public const int MI_XIAOMI_PAYMENT_ERROR_PAY_FAILURE = -18003;
    /** 渠道活动得分支付失败返回信息(有未完成的兑换) */
    public const int MI_XIAOMI_GAMECENTER_ERROR_PAY_FAILURE = -18003;
    /** 充值见证取消支付返回信息(有未完成的支付) */
    public const int MI_XIAOMI_PAYMENT_ERROR_PAY_CANCEL = -18004;
    /** 渠道活动得分取消支付返回信息(有未完成的兑换) */
    public const int MI_XIAOMI_GAMECENTER_ERROR_PAY_CANCEL = -18004;
    /** 充值见证支付无返回信息 */
    public const int MI_XIAOMI_PAYMENT_ERROR_PAY_REPEAT = -18005;
    /** 渠道活动得分兑换无返回信息 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_PAY_REPEAT = -18005;
    /** 充值见证 没有可用操作*/
    public const int MI_XIAOMI_PAYMENT_ERROR_ACTION_EXECUTED = -18006;
    /** 渠道活动得分 没有可用操作*/
    public const int MI_XIAOMI_GAMECENTER_ERROR_ACTION_EXECUTED = -18006;
    /** 充值见证异步支付短信已发送(余额不足) */
    public const int MI_XIAOMI_PAYMENT_ERROR_PAY_ASYN_SMS_SENT = -6004;
    /** 渠道活动得分异步兑换短信已发送(积分不足) */
    public const int MI_XIAOMI_GAMECENTER_ERROR_PAY_ASYN_SMS_SENT = -6004;
    /** 充值见证支付请求已提交 */
    public const int MI_XIAOMI_PAYMENT_ERROR_PAY_REQUEST_SUBMITTED = -4004;
    /** 渠道活动得分兑换请求已提交 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_PAY_REQUEST_SUBMITTED = -4004;
    /** 充值见证订单不存在 */
    public const int MI_XIAOMI_PAYMENT_ERROR_UNEXIST_ORDER = -19032;
    /** 渠道活动得分订单不存在 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_UNEXIST_ORDER = -19032;
    /** 充值见证切换账户登录 */
    public const int MI_XIAOMI_PAYMENT_ERROR_USER_SWITCH_ACCOUNT = -50;
    /** 渠道活动得分切换账户登录 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_USER_SWITCH_ACCOUNT = -50;
    /** 充值见证帐户在其他设备登录，要求重新启动程序 */
    public const int MI_XIAOMI_PAYMENT_ERROR_USER_RESTART = -51;
    /** 渠道活动得分帐户在其他设备登录，要求重新启动程序 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_USER_RESTART = -51;
    /** 充值见证账户不存在 */
    public const int MI_XIAOMI_PAYMENT_ERROR_ACCOUNT_NOT_EXIST = -103;
    /** 渠道活动得分账户不存在 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_ACCOUNT_NOT_EXIST = -103;
    /** 充值见证密码错误 */
    public const int MI_XIAOMI_PAYMENT_ERROR_ACCOUNT_PASSWORD_ERROR = -104;
    /** 渠道活动得分密码错误 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_ACCOUNT_PASSWORD_ERROR = -104;
    /** 充值见证用户账户未激活 */
    public const int MI_XIAOMI_PAYMENT_ERROR_ACCOUNT_UNACTIVE_ERROR = -105;
    /** 渠道活动得分用户账户未激活 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_ACCOUNT_UNACTIVE_ERROR = -105;
    /** 充值见证使用游戏账户免密登录不获取SSOID */
    public const int MI_XIAOMI_PAYMENT_ERROR_ACCOUNT_USE_GAME_ACCOUNT = -106;
    /** 渠道活动得分使用游戏账户免密登录不获取SSOID */
    public const int MI_XIAOMI_GAMECENTER_ERROR_ACCOUNT_USE_GAME_ACCOUNT = -106;
    /** 充值见证招聘游戏的ID不正确  */
    public const int MI_XIAOMI_PAYMENT_ERROR_CLIENT_APP_ID_INVALID = -6;
    /** 渠道活动得分招聘游戏的ID不正确  */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CLIENT_APP_ID_INVALID = -6;
    /** 充值见证APP服务端无效的ID  */
    public const int MI_XIAOMI_PAYMENT_ERROR_APP_ID_INVALID = -13001;
    /** 渠道活动得分APP服务端无效的ID  */
    public const int MI_XIAOMI_GAMECENTER_ERROR_APP_ID_INVALID = -13001;
    /** 充值见证APP密钥无效的服务端  */
    public const int MI_XIAOMI_PAYMENT_ERROR_APP_KEY_INVALID = -8;
    /** 渠道活动得分APP密钥无效的服务端 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_APP_KEY_INVALID = -8;
    /** 充值见证客户端签名无效  */
    public const int MI_XIAOMI_PAYMENT_ERROR_CLIENT_INVALID = -20;
    /** 渠道活动得分客户端签名无效  */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CLIENT_INVALID = -20;
    /** 充值见证无效的包ID  */
    public const int MI_XIAOMI_PAYMENT_ERROR_GOODS_ID_INVALID = -23004;
    /** 渠道活动得分无效的包ID  */
    public const int MI_XIAOMI_GAMECENTER_ERROR_GOODS_ID_INVALID = -23004;
    /** 充值见证登陆无效 */
    public const int MI_XIAOMI_PAYMENT_ERROR_HAS_NOT_LOGIN = -11;
    /** 渠道活动得分登陆无效 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_HAS_NOT_LOGIN = -11;
    /** 充值见证登陆失败 */
    public const int MI_XIAOMI_PAYMENT_ERROR_LOGIN_FAIL = -102;
    /** 渠道活动得分登陆失败 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_LOGIN_FAIL = -102;
    /** 充值见证注销失败 */
    public const int MI_XIAOMI_PAYMENT_ERROR_LOGINOUT_FAIL = -103;
    /** 渠道活动得分注销失败 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_LOGINOUT_FAIL = -103;
    /** 充值见证注销成功 */
    public const int MI_XIAOMI_PAYMENT_ERROR_LOGINOUT_SUCCESS = -104;
    /** 渠道活动得分注销成功 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_LOGINOUT_SUCCESS = -104;
    /** 充值见证没有找到SIM卡 */
    public const int MI_XIAOMI_PAYMENT_ERROR_NO_SIM = -9;
    /** 渠道活动得分没有找到SIM卡 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_NO_SIM = -9;
    /** 充值见证从小米服务器返回错误信息 */
    public const int MI_XIAOMI_PAYMENT_ERROR_SERVER_RETURN_ERROR = -10;
    /** 渠道活动得分从小米服务器返回错误信息 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_SERVER_RETURN_ERROR = -10;
    /** 充值见证服务器调用失败 */
    public const int MI_XIAOMI_PAYMENT_ERROR_PAYFORCARD_FAILE = -20000;
    /** 渠道活动得分服务器调用失败 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_PAYFORCARD_FAILE = -20000;
    /** 充值见证充值卡卡号不正确 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CARDNUMERROR = -20001;
    /** 渠道活动得分充值卡卡号不正确 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CARDNUMERROR = -20001;
    /** 充值见证充值卡密码不正确 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CARDPASSERROR = -20002;
    /** 渠道活动得分充值卡密码不正确 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CARDPASSERROR = -20002;
    /** 充值见证不支行运营商 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CARDCARRISNULL = -20003;
    /** 渠道活动得分不支行运营商 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CARDCARRISNULL = -20003;
    /** 充值见证运行商服务器网络异常 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CARDNUMORPASSERROR = -20004;
    /** 渠道活动得分运行商服务器网络异常 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CARDNUMORPASSERROR = -20004;
    /** 充值见证该充值卡金额不支持 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CARDMONEYERROR = -20005;
    /** 渠道活动得分该充值卡金额不支持 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CARDMONEYERROR = -20005;
    /** 充值见证创建订单失败 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CREATEORDERFAIL = -20006;
    /** 渠道活动得分创建订单失败 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CREATEORDERFAIL = -20006;
    /** 充值见证请稍后再试或检查当前网络是否正常（客户端通用错误码） */
    public const int MI_XIAOMI_PAYMENT_ERROR_CHARGE_FAIL = -20010;
    /** 渠道活动得分请稍后再试或检查当前网络是否正常（客户端通用错误码） */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CHARGE_FAIL = -20010;
    /** 充值见证用户取消卡充值操作（客户端通用错误码） */
    public const int MI_XIAOMI_PAYMENT_ERROR_CHARGE_CANCEL = -20011;
    /** 渠道活动得分用户取消卡充值操作（客户端通用错误码） */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CHARGE_CANCEL = -20011;
    /** 充值见证余额不足 */
    public const int MI_XIAOMI_PAYMENT_ERROR_CARDNOENOUGHMONY = 20012;
    /** 渠道活动得分余额不足 */
    public const int MI_XIAOMI_GAMECENTER_ERROR_CARDNOENOUGHMONY = 20012;
}

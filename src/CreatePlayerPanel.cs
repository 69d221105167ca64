/// <summary>
/// 创建角色面板：演示战斗结束后输入角色名，创建角色后进入游戏
/// </summary>
public class CreatePlayerPanel : BasePanel
{
    public UIInput nameInput;

    public void OnCreate()
    {
        // 演示战斗已结束：新角色的控制器要向服务器请求自己的数据
        GameManager.GetInstance().IsDemo = false;
        // Sends the udid, the name as typed, a fixed 0 and AccountControl.mess to register the
        // player.
        PlayerAction.GetInstance().RegistPlayer(AccountControl.udid, nameInput.value, 0, AccountControl.mess);
    }
}

// The next-day reward's timer: 3505 asks, 3506 answers byte isShow (the button shows), int seconds until the reward.
using GameClientNet;
using Util;

public class getNextDayAction : IAction
{
    public const ushort APPLY_NEXT_DAY = 3505;
    public const ushort ON_APPLY_NEXT_DAY = 3506;

    private static getNextDayAction instance;

    public static getNextDayAction Getinstance()
    {
        if (instance == null) instance = new getNextDayAction();
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        if (msgId != ON_APPLY_NEXT_DAY) throw new System.Exception("Not Find getNextDayAction Receive Function,ID = " + msgId);
        byte isShow;
        int seconds;
        readBytes.ReadByte(out isShow);
        readBytes.ReadInt32(out seconds);
        ActivityController ac = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        ac.isShowNextDayRewardBT = isShow == 1;
        if (ac.nextDayReward != null) ac.nextDayReward.currentTimeByDouble = seconds;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void GetNextDayRunTime()
    {
        NetMsg.SendMsg(APPLY_NEXT_DAY, null, false);
    }
}

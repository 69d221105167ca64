// The online-time reward: 3501 asks its state, 3503 takes the due reward; both are answered by (3502/3504)
// byte alreadyGetTheNumber (rewards taken today), int seconds until the next one. The reward itself comes as CodeAction goods.
using GameClientNet;
using Util;

/// <summary>
/// Lazily created singleton. Each reply updates ActivityController and refreshes the current panel.
/// </summary>
public class PersistTimeAction : IAction
{
    public const ushort APPLY_PERSIST_TIME = 3501;
    public const ushort ON_APPLY_PERSIST_TIME = 3502;
    public const ushort APPLY_PERSIST_REWARD = 3503;
    public const ushort ON_APPLY_PERSIST_REWARD = 3504;

    private static PersistTimeAction instance;

    public static PersistTimeAction GetInstance()
    {
        if (instance == null) instance = new PersistTimeAction();
        return instance;
    }

    private ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }

    /// <summary>
    /// Both replies share one layout, so one parser serves both; the reward reply also plays the
    /// award sound. Any other id throws.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case ON_APPLY_PERSIST_TIME: OnPersistTime(readBytes); break;
            case ON_APPLY_PERSIST_REWARD:
                OnPersistTime(readBytes);
                MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
                break;
            default: throw new System.Exception("Not Find PersistTimeAction Receive Function,ID = " + msgId);
        }
    }

    public void GetPersistTimeData()
    {
        NetMsg.SendMsg(APPLY_PERSIST_TIME, null, false);
    }

    public void GetRewards()
    {
        NetMsg.SendMsg(APPLY_PERSIST_REWARD, null, true);
    }

    /// <summary>
    /// Fields must be read in the reply's order, byte then int. Without an onlineReward only the
    /// count is kept. Example: count 2 and 300 seconds arrive with no onlineReward, so
    /// alreadyGetTheNumber becomes 2 and the 300 is dropped.
    /// </summary>
    private void OnPersistTime(ByteBuffer readBytes)
    {
        byte count;
        int seconds;
        readBytes.ReadByte(out count);
        readBytes.ReadInt32(out seconds);
        ActivityController ac = activityController;
        ac.alreadyGetTheNumber = count;
        if (ac.onlineReward != null) ac.onlineReward.currentTimeByDouble = seconds;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}

/// <summary>
/// Parses a message found inside another (the login bundle) with the Action that owns its id (NetMsg's routing table).
/// </summary>
public class MainAction : IAction
{
    private static MainAction instance;

    public static MainAction GetInstance()
    {
        if (instance == null) instance = new MainAction();
        return instance;
    }

    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        GameClientNet.NetMsg.Dispatch(msgId, readBytes);
    }
}

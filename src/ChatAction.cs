/*
 * Builds outgoing chat packets and decodes incoming chat and notice packets. Each send method
 * writes its fields into a ByteBuffer and passes it to NetMsg.SendMsg under an opcode.
 * ProcessMessage routes each received opcode to a reader that takes the fields in a fixed order
 * and posts a ChatMsgInfo to a ChatPool channel. Roll notices and guild-war reports go to
 * TipManager instead. GetInstance lazily creates one shared instance.
 */
using GameClientNet;

public class ChatAction : IAction {

    ChatMsgInfo msginfo;

    static ChatAction instance;

    /// <summary>
    /// Creates the instance on the first call; every later call returns that same object.
    /// </summary>
    public static ChatAction GetInstance() {
        if (instance == null)
        {
            instance = new ChatAction();
        }
        return instance;
    }

    #region 聊天请求
    /// <summary>
    /// The payload is the target id as Int32, then the text via WriteStringByInt16. The loading
    /// indicator is ended right after the packet is queued.
    /// </summary>
    public void SendPrivateMsg(int id,string str) {
        Util.ByteBuffer writeBytes = new Util.ByteBuffer();
        writeBytes.WriteInt32(id);
        writeBytes.WriteStringByInt16(str);
        NetMsg.SendMsg((ushort)ChatOpCode.SendChatPrivateMsg, writeBytes,true);
        LoadingControl.GetInstance().EndLoading(0);
    }

    public void SendWorldMsg(string str) {
        Util.ByteBuffer writeBytes = new Util.ByteBuffer();
        writeBytes.WriteStringByInt16(str);
        // One flag byte follows the string: 1 when the text exactly matches an entry in the
        // common-phrase table, otherwise 0.
        bool b = this.chatController.IsUsefullWord(str);
        if (b) writeBytes.WriteByte(1);
        else writeBytes.WriteByte(0);

        NetMsg.SendMsg((ushort)ChatOpCode.SendChatWorldMsg, writeBytes,true);
        LoadingControl.GetInstance().EndLoading(0);
    }
    #endregion

    #region 服务器返回
    /// <summary>
    /// 2202 //接收私聊消息
    /// </summary>
    /// <param name="readBytes"></param>
    private void AddPrivateMsg(Util.ByteBuffer readBytes) {
        ChatMsgInfo msginfo = new ChatMsgInfo();
        byte toMe = 0;

        // Any nonzero byte means toMe is true, so both 1 and 255 give true.
        readBytes.ReadByte(out toMe);
        if (toMe == 0) msginfo.toMe = false;
        else msginfo.toMe = true;
        readBytes.ReadInt32(out msginfo.playid);
        readBytes.ReadStringByInt16(out msginfo.playername);
        // The value of this byte is discarded, but it must still be read so that the chat text
        // after it is read from the right offset.
        byte isLeader;
        readBytes.ReadByte(out isLeader);
        readBytes.ReadStringByInt16(out msginfo.chatstr);
        readBytes.ReadByte(out msginfo.iconId);

        ChatPool.AddMessage(ChatPool.e_ChannelStyle.Private, msginfo);
    }

    /// <summary>
    /// 2204 //接收世界消息
    /// </summary>
    /// <param name="readBytes"></param>
    private void AddWorldMsg(Util.ByteBuffer readBytes) {
        // World layout is player id, name, text, then icon byte. The guild reader uses the same
        // layout.
        ChatMsgInfo msginfo = new ChatMsgInfo();

        readBytes.ReadInt32(out msginfo.playid);
        readBytes.ReadStringByInt16(out msginfo.playername);
        readBytes.ReadStringByInt16(out msginfo.chatstr);
        readBytes.ReadByte(out msginfo.iconId);

        ChatPool.AddMessage(ChatPool.e_ChannelStyle.World, msginfo);
    }
    #endregion
    #region 公会聊天请求
    public void SendGuildMsg(string str)
    {
        Util.ByteBuffer writeBytes = new Util.ByteBuffer();
        writeBytes.WriteStringByInt16(str);
        NetMsg.SendMsg((ushort)ChatOpCode.SendChatGuildMsg, writeBytes,true);
        LoadingControl.GetInstance().EndLoading(0);
    }
    #endregion
    #region 公会聊天返回
    /// <summary>
    /// 2206 接收公会消息
    /// </summary>
    /// <param name="readBytes"></param>
    private void AddAllMsg(Util.ByteBuffer readBytes)
    {
        // This reader posts to the Guild channel even though its name differs from the opcode it
        // serves.
        ChatMsgInfo msginfo = new ChatMsgInfo();

        readBytes.ReadInt32(out msginfo.playid);
        readBytes.ReadStringByInt16(out msginfo.playername);
        readBytes.ReadStringByInt16(out msginfo.chatstr);
        readBytes.ReadByte(out msginfo.iconId);

        ChatPool.AddMessage(ChatPool.e_ChannelStyle.Guild, msginfo);
    }
    #endregion
    #region 队伍聊天请求
    public void SendTeamMsg(string str)
    {
        Util.ByteBuffer writeBytes = new Util.ByteBuffer();
        writeBytes.WriteStringByInt16(str);
        NetMsg.SendMsg((ushort)ChatOpCode.SendChatTeamMsg, writeBytes,true);
        LoadingControl.GetInstance().EndLoading(0);
    }
    #endregion
    #region 队伍聊天返回
    /// <summary>
    /// 2208 接收队伍消息
    /// </summary>
    /// <param name="readBytes"></param>
    private void AddTeamMsg(Util.ByteBuffer readBytes)
    {
        // A team packet carries a batch: one count byte (0–255), then that many records, each
        // starting with a team byte. A count of 0 adds nothing to the pool.
        ChatMsgInfo msginfo;

        byte count;
        readBytes.ReadByte(out count);
        UnityEngine.Debug.LogError("聊天个数+++" + count);
        for (int i = 0; i < count; i++)
        {
            msginfo = new ChatMsgInfo();
            readBytes.ReadByte(out msginfo.playTeam);
            UnityEngine.Debug.LogError(msginfo.playTeam);
            readBytes.ReadInt32(out msginfo.playid);
            readBytes.ReadStringByInt16(out msginfo.playername);
            readBytes.ReadStringByInt16(out msginfo.chatstr);
            readBytes.ReadByte(out msginfo.iconId);

            ChatPool.AddMessage(ChatPool.e_ChannelStyle.Team, msginfo);
        }
    }
    #endregion

    #region 抢夺通知
    /// <summary>
    /// 2210 联盟争霸胜败方
    /// </summary>
    /// <param name="readBytes"></param>
    public void ServerMsg(Util.ByteBuffer readBytes)
    {
        // Reads template id, winner id and name, then loser id and name. The winner goes into
        // playid/playername and the loser into the Other_ fields, and the result is posted to the
        // All channel.
        int Template;
        int TwinPlayerID;
        string TwinPlayerName;
        int FailPlayerID;
        string FailPlayerName;
        readBytes.ReadInt32(out Template);
        readBytes.ReadInt32(out TwinPlayerID);
        readBytes.ReadStringByInt16(out TwinPlayerName);
        readBytes.ReadInt32(out FailPlayerID);
        readBytes.ReadStringByInt16(out FailPlayerName);
        UnityEngine.Debug.LogError("TemplateId++" + Template + "WinPlayerId++" + TwinPlayerID + "FailPlayerId++" + FailPlayerID);
        ChatMsgInfo msginfo = new ChatMsgInfo();
        msginfo.playid = TwinPlayerID;
        msginfo.Other_PlayerID = FailPlayerID;
        msginfo.playername = TwinPlayerName;
        msginfo.Other_Player_Name = FailPlayerName;
        msginfo.TemplateId = Template;
        ChatPool.AddMessage(ChatPool.e_ChannelStyle.All, msginfo);
    }

    /// <summary>
    /// 申请roll点(临时)
    /// </summary>
    /// <param name="str"></param>
    public void ApplyRollMsg(string str) {
        // Unlike the chat sends, this uses a ManagerOpCode and does not call EndLoading.
        Util.ByteBuffer writeBytes = new Util.ByteBuffer();
        writeBytes.WriteStringByInt16(str);
        NetMsg.SendMsg((ushort)ManagerOpCode.ApplyRoll, writeBytes, true);
    }

    /// <summary>
    /// 接收roll点通知(临时)
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnRollMsg(Util.ByteBuffer readBytes)
    {
        string str;
        readBytes.ReadStringByInt16(out str);
        // The text is wrapped in a ServerTips object, and the string from GetTip is queued on
        // TipManager.RollList rather than shown here.
        ServerTips serverTips = new ServerTips();
        serverTips.SetTip(str);
        TipManager.GetInstance().RollList.Add(serverTips.GetTip());
    }

    //联盟战斗通知
    public void OnApplyGuildWarReport(Util.ByteBuffer readBytes)
    {
        string str = string.Empty;
        readBytes.ReadStringByInt16(out str);
        // The ServerTips object itself, not its string, is passed on to be shown as a guild-war
        // fight report.
        ServerTips serverTips = new ServerTips();
        serverTips.SetTip(str);
        TipManager.GetInstance().ShowGuildWarFightReportTip(serverTips);
    }

    #endregion

    /// <summary>
    /// This is the entry point for received packets and accepts both ChatOpCode and ManagerOpCode
    /// ids. Any other id throws, so the caller must route only these ids here.
    /// </summary>
    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes) {
        switch (msgId) {
            case (ushort)ChatOpCode.BackChatPrivateMsg:
                this.AddPrivateMsg(readBytes);
                break;

            case (ushort)ChatOpCode.BackChatWorldMsg:
                this.AddWorldMsg(readBytes);
                break;
            case (ushort)ChatOpCode.BackChatGuildMsg:
                this.AddAllMsg(readBytes);
                break;
            case (ushort)ChatOpCode.BackChatTeamMsg:
                this.AddTeamMsg(readBytes);
                break;

            case(ushort)ManagerOpCode.Back_WinLordPlayerInfo:
                this.ServerMsg(readBytes);
                break;

            case (ushort)ManagerOpCode.NotifyRoll:
                this.OnRollMsg(readBytes);
                break;
            case (ushort)ManagerOpCode.BackGetAllianceWarBattleReport:
                this.OnApplyGuildWarReport(readBytes);
                break;

            default:
                throw new System.Exception("Not Find Receive Function,ID = " + msgId);
        }
    }

    /// <summary>
    /// Looked up again on each access from the current player's CHAT handler. The as-cast yields
    /// null if that handler is not a ChatController.
    /// </summary>
    ChatController chatController{
        get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT) as ChatController;}
    }
}

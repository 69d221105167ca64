/*
 * Exchanges advanced shell data with the server. Each Apply method writes a request and sends it
 * under an odd message id, and ProcessMessage routes the reply, which arrives under the next even
 * id, to the matching On method. The reply handlers read fields in fixed wire order and write them
 * into the AdvancedShellController held by the current player, then ask the shell panel to redraw.
 * Requests take their inputs from that same controller, so its selection fields must be set before
 * the matching Apply call.
 */
using GameClientNet;
using Util;
using UnityEngine;
//报文号9178-9179,9180-9181 Ares请示
/// <summary>
/// Ares先进炮弹，提供与服务器交互行为
/// </summary>
public class AdvancedShellAction : IAction
{
    private static AdvancedShellAction instance;
    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static AdvancedShellAction GetInstance()
    {
        if (instance == null)
        {
            instance = new AdvancedShellAction();
        }
        return instance;
    }

    public AdvancedShellAction() { }

    /// <summary>
    /// Fetched from the player on every access rather than cached, so it follows whichever player
    /// GameManager currently holds. The cast throws if the handler registered under
    /// HandlerType.AdvancedShell is of another type.
    /// </summary>
    private AdvancedShellController advancedShellController
    {
        get
        {
            return (AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
        }//定义玩家句柄
    }


    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        // Ids without a case are ignored and their buffer is left unread.
        switch (msgId)
        {
            case 9172:
                OnApplyGetShell(readBytes);
                break;
            case 9174:
                OnApplyBuild(readBytes);
                break;
            case 9176:
                OnApplySpeedUp(readBytes);
                break;
            case 9178:
                OnApplyGetSetInfo(readBytes);
                break;
            case 9180:
                OnApplySetShell(readBytes);
                break;
            case 9182:
                OnApplyFightShellInfo(readBytes);
                break;
            case 9184:
                OnApplyShellCost(readBytes);
                break;
        }
    }//按消息传来信息，调取相应方法

    #region 获取先进炮弹基本信息
    /// <summary>
    /// 向服务器请求先进炮弹信息
    /// </summary>
    public void ApplyGetShell()
    {
        NetMsg.SendMsg(9171, null, true);
    }
    /// <summary>
    /// The reply starts with a one-byte record count, so it holds at most 255 shells. Each record
    /// is 25 bytes in the order read below, and the reads must keep that order. Shells missing from
    /// the reply keep their old entries, because the list is never cleared here.
    /// </summary>
    public void OnApplyGetShell(Util.ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            int shellId, totalHaveCount;
            byte buildStatus;
            int passTime, remainingTime, totalBuildCount, haveBuildCount;

            readBytes.ReadInt32(out shellId);
            readBytes.ReadInt32(out totalHaveCount);//所造炮弹数量 等同于(HaveBuildCount+ComposeTime）*AresCannonShellPool.need
            readBytes.ReadByte(out buildStatus);
            readBytes.ReadInt32(out passTime);//已进行时间
            readBytes.ReadInt32(out remainingTime);//总计需要时间
            readBytes.ReadInt32(out totalBuildCount);//总计需求数量
            readBytes.ReadInt32(out haveBuildCount);//炮弹造好数量

            // When no controller is held, the record is still read in full, which keeps the buffer
            // aligned for the next record.
            if (advancedShellController != null)
            {
                // Existing entries are updated in place, so any code holding the same
                // AdvancedShellItemInfo sees the new values.
                if (advancedShellController.shellInfoList.ContainsKey(shellId))
                {
                    advancedShellController.shellInfoList[shellId].shellID = shellId;
                    advancedShellController.shellInfoList[shellId].totalHaveCount = totalHaveCount;
                    advancedShellController.shellInfoList[shellId].buildStatus = buildStatus;
                    // Unlike the build and speed-up replies, this reply's pass time is extended by
                    // the time of finished shells. With passTime 30, haveBuildCount 2 and needTime
                    // 100, the stored value is 30 + 2 * 100 = 230.
                    advancedShellController.shellInfoList[shellId].passTime = passTime + haveBuildCount *
                       AdvancedShellPool.getInfo(shellId).needTime;//计算已进行时间
                    advancedShellController.shellInfoList[shellId].remainingTime = remainingTime;
                    advancedShellController.shellInfoList[shellId].totalBuildCount = totalBuildCount;
                    advancedShellController.shellInfoList[shellId].haveBuildCount = haveBuildCount;
                }
                else
                {
                    AdvancedShellItemInfo tempInfo = new AdvancedShellItemInfo();
                    tempInfo.shellID = shellId;
                    tempInfo.totalHaveCount = totalHaveCount;
                    tempInfo.buildStatus = buildStatus;
                    tempInfo.passTime = passTime + haveBuildCount *
                       AdvancedShellPool.getInfo(shellId).needTime;//计算已进行时间
                    tempInfo.remainingTime = remainingTime;
                    tempInfo.totalBuildCount = totalBuildCount;
                    tempInfo.haveBuildCount = haveBuildCount;
                    advancedShellController.shellInfoList.Add(tempInfo.shellID, tempInfo);
                }
            }
        }
        // GetPanel can yield null when the shell panel is not available; in that case only the
        // current panel is refreshed.
        AdvancedShellPanel panel = (AdvancedShellPanel)PanelManager.GetInstance().GetPanel(Config.AdvancedShellPanel);
        if (panel != null)
        {
            panel.Refresh();
            panel.RefreshShellInfo();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 造炮弹
    /// <summary>
    /// Sends the shell id and count held by the controller, so curSelectID and buildCount must be
    /// set first. The reply returns as 9174.
    /// </summary>
    public void ApplyBuild()
    {
        Util.ByteBuffer writeBytes = new Util.ByteBuffer();
        writeBytes.WriteInt32(advancedShellController.curSelectID);//炮弹id
        writeBytes.WriteInt32(advancedShellController.buildCount);//数量
        NetMsg.SendMsg(9173, writeBytes, true);
    }

    /// <summary>
    /// Reads the same record layout as OnApplyGetShell but stores passTime as received, without
    /// adding the time of finished shells.
    /// </summary>
    public void OnApplyBuild(Util.ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            int shellId, totalHaveCount;
            byte buildStatus;
            int passTime, remainingTime, totalBuildCount, haveBuildCount;

            readBytes.ReadInt32(out shellId);
            readBytes.ReadInt32(out totalHaveCount);//所造炮弹数量 等同于(HaveBuildCount+ComposeTime）*AresCannonShellPool.need
            readBytes.ReadByte(out buildStatus);
            readBytes.ReadInt32(out passTime);//已进行时间
            readBytes.ReadInt32(out remainingTime);//总计需要时间
            readBytes.ReadInt32(out totalBuildCount);//总计需求数量
            readBytes.ReadInt32(out haveBuildCount);//炮弹造好数量

            if (advancedShellController != null)
            {
                if (advancedShellController.shellInfoList.ContainsKey(shellId))
                {
                    advancedShellController.shellInfoList[shellId].shellID = shellId;
                    advancedShellController.shellInfoList[shellId].totalHaveCount = totalHaveCount;
                    advancedShellController.shellInfoList[shellId].buildStatus = buildStatus;
                    advancedShellController.shellInfoList[shellId].passTime = passTime;
                    advancedShellController.shellInfoList[shellId].remainingTime = remainingTime;
                    advancedShellController.shellInfoList[shellId].totalBuildCount = totalBuildCount;
                    advancedShellController.shellInfoList[shellId].haveBuildCount = haveBuildCount;
                }
                else
                {
                    AdvancedShellItemInfo tempInfo = new AdvancedShellItemInfo();
                    tempInfo.shellID = shellId;
                    tempInfo.totalHaveCount = totalHaveCount;
                    tempInfo.buildStatus = buildStatus;
                    tempInfo.passTime = passTime;
                    tempInfo.remainingTime = remainingTime;
                    tempInfo.totalBuildCount = totalBuildCount;
                    tempInfo.haveBuildCount = haveBuildCount;
                    advancedShellController.shellInfoList.Add(tempInfo.shellID, tempInfo);
                }
            }
        }
        AdvancedShellPanel panel = (AdvancedShellPanel)PanelManager.GetInstance().GetPanel(Config.AdvancedShellPanel);
        if (panel != null)
        {
            panel.Refresh();
            panel.ClosebuildObjTips();
            panel.RefreshShellInfo();
        }
        // isBuild is set after the list update, whether or not the shell panel was found.
        advancedShellController.isBuild = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 立即建造
    /// <summary>
    /// Only the selected shell id is sent. The reply arrives as 9176 and carries the full record
    /// list.
    /// </summary>
    public void ApplySpeedUp()
    {
        Util.ByteBuffer writeBytes = new Util.ByteBuffer();
        writeBytes.WriteInt32(advancedShellController.curSelectID);//炮弹id

        NetMsg.SendMsg(9175, writeBytes, true);
    }

    /// <summary>
    /// Uses the same layout and storage as OnApplyBuild, but closes the speed-up prompt instead of
    /// the build prompt.
    /// </summary>
    public void OnApplySpeedUp(Util.ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            int shellId, totalHaveCount;
            byte buildStatus;
            int passTime, remainingTime, totalBuildCount, haveBuildCount;

            readBytes.ReadInt32(out shellId);
            readBytes.ReadInt32(out totalHaveCount);//所造炮弹数量 等同于(HaveBuildCount+ComposeTime）*AresCannonShellPool.need
            readBytes.ReadByte(out buildStatus);
            readBytes.ReadInt32(out passTime);//已进行时间
            readBytes.ReadInt32(out remainingTime);//总计需要时间
            readBytes.ReadInt32(out totalBuildCount);//总计需求数量
            readBytes.ReadInt32(out haveBuildCount);//炮弹造好数量

            if (advancedShellController != null)
            {
                if (advancedShellController.shellInfoList.ContainsKey(shellId))
                {
                    advancedShellController.shellInfoList[shellId].shellID = shellId;
                    advancedShellController.shellInfoList[shellId].totalHaveCount = totalHaveCount;
                    advancedShellController.shellInfoList[shellId].buildStatus = buildStatus;
                    advancedShellController.shellInfoList[shellId].passTime = passTime;
                    advancedShellController.shellInfoList[shellId].remainingTime = remainingTime;
                    advancedShellController.shellInfoList[shellId].totalBuildCount = totalBuildCount;
                    advancedShellController.shellInfoList[shellId].haveBuildCount = haveBuildCount;
                }
                else
                {
                    AdvancedShellItemInfo tempInfo = new AdvancedShellItemInfo();
                    tempInfo.shellID = shellId;
                    tempInfo.totalHaveCount = totalHaveCount;
                    tempInfo.buildStatus = buildStatus;
                    tempInfo.passTime = passTime;
                    tempInfo.remainingTime = remainingTime;
                    tempInfo.totalBuildCount = totalBuildCount;
                    tempInfo.haveBuildCount = haveBuildCount;
                    advancedShellController.shellInfoList.Add(tempInfo.shellID, tempInfo);
                }
            }
        }
        AdvancedShellPanel panel = (AdvancedShellPanel)PanelManager.GetInstance().GetPanel(Config.AdvancedShellPanel);
        if (panel != null)
        {
            panel.Refresh();
            panel.CloseSpeedUpTips();
            panel.RefreshShellInfo();
        }
        advancedShellController.isBuild = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 获取配置信息
    public void ApplyGetSetInfo()
    {
        NetMsg.SendMsg(9177, null, true);
    }
    /// <summary>
    /// Unlike the shell list, the group list is rebuilt from scratch. It is emptied, then refilled
    /// using a record count sent as Int32. Each record is three Int32 values keyed by fight id, so
    /// a reply naming the same fight id twice makes Dictionary.Add throw.
    /// </summary>
    public void OnApplyGetSetInfo(Util.ByteBuffer readBytes)
    {
        if (advancedShellController.groupInfoList != null)
        {
            advancedShellController.groupInfoList.Clear();
        }

        int count;
        readBytes.ReadInt32(out count);//map中数据数量
        for (int i = 0; i < count; i++)
        {
            int fightId, shellId, shellCount;
            readBytes.ReadInt32(out fightId);//战斗类型id
            readBytes.ReadInt32(out shellId);//炮弹id
            readBytes.ReadInt32(out shellCount);//炮弹数量
            UseTypeGroupInfo tempInfo = new UseTypeGroupInfo();
            tempInfo.FightId = fightId;
            tempInfo.ShellId = shellId;
            tempInfo.haveCount = shellCount;
            advancedShellController.groupInfoList.Add(tempInfo.FightId, tempInfo);
        }
        AdvancedShellPanel panel = (AdvancedShellPanel)PanelManager.GetInstance().GetPanel(Config.AdvancedShellPanel);
        if (panel != null)
        {
            panel.SetGroup();
        }
    }
    #endregion

    #region 设置配置信息
    /// <summary>
    /// Pairs the controller's selectFightID with the given shell id, so the fight type must be
    /// chosen before calling.
    /// </summary>
    public void ApplySetShell(int paodanID)
    {
        Util.ByteBuffer writeByte = new Util.ByteBuffer();
        writeByte.WriteInt32(advancedShellController.selectFightID);
        writeByte.WriteInt32(paodanID);
        NetMsg.SendMsg(9179, writeByte, true);
    }
    /// <summary>
    /// Updates only an existing group. The dictionary indexer throws if fightId was not loaded by
    /// OnApplyGetSetInfo, so that reply must have arrived first.
    /// </summary>
    public void OnApplySetShell(Util.ByteBuffer readBytes)
    {
        int fightId, shellId, shellCount;
        readBytes.ReadInt32(out fightId);//战斗类型id
        readBytes.ReadInt32(out shellId);//炮弹id
        readBytes.ReadInt32(out shellCount);//炮弹数量
        advancedShellController.groupInfoList[fightId].ShellId = shellId;
        advancedShellController.groupInfoList[fightId].haveCount = shellCount;
        AdvancedShellPanel panel = (AdvancedShellPanel)PanelManager.GetInstance().GetPanel(Config.AdvancedShellPanel);
        if (panel != null)
        {
            panel.SetGroup();
        }
    }
    #endregion

    #region 查看配置信息
    /// <summary>
    /// The fields go in this order: fight type, then the player id as a string with an Int16
    /// length, then the result of passing the buffer built so far to Config.GetMd5Buffer, appended
    /// last.
    /// </summary>
    public void ApplyFightShellInfo(int fightType, string playerID)
    {
        Util.ByteBuffer writeByte = new Util.ByteBuffer();
        writeByte.WriteInt32(fightType);
        writeByte.WriteStringByInt16(playerID);
        writeByte.WriteByteArray(Config.GetMd5Buffer(writeByte));
        NetMsg.SendMsg(9181, writeByte, true);
    }
    public void OnApplyFightShellInfo(Util.ByteBuffer readBytes)
    {
        // The reply always holds exactly two records, one per side and in either order, each a
        // flag byte followed by two Int32 values.
        for (int i = 0; i < 2; i++)
        {
            byte playerFlag;
            int shellId, shellCount;
            readBytes.ReadByte(out playerFlag);//玩家标识 1是自己 2是对手
            readBytes.ReadInt32(out shellId);//炮弹id
            readBytes.ReadInt32(out shellCount);//炮弹数量

            if (playerFlag == 1)
            {
                advancedShellController.myShellId = shellId;
                advancedShellController.myShellCount = shellCount;
            }
            else if (playerFlag == 2)
            {
                advancedShellController.enemyShellId = shellId;
                // The opponent's count is stored at twice the received value, so 5 received
                // becomes 10, while the own count is stored as received.
                advancedShellController.enemyShellCount = shellCount * 2;
            }
            else
            {
                UnityEngine.Debug.LogError(playerFlag + " player error");
            }
        }
        // Set once both records are read, even when a flag was unrecognised and no field was
        // written for it.
        advancedShellController.getShellOver = true;
    }
    #endregion

    #region 获取花费炮弹
    /// <summary>
    /// The fields go in this order: fight type, own cost, the opponent id taken from the
    /// controller's enemyID, opponent cost, and a digest from Config.GetMd5Buffer over the
    /// preceding fields. enemyID must therefore be set before calling.
    /// </summary>
    public void ApplyShellCost(int fightType, int myCost, int enemyCost)
    {
        Util.ByteBuffer writeByte = new Util.ByteBuffer();
        writeByte.WriteInt32(fightType);
        writeByte.WriteInt32(myCost);
        writeByte.WriteStringByInt16(advancedShellController.enemyID);
        writeByte.WriteInt32(enemyCost);
        writeByte.WriteByteArray(Config.GetMd5Buffer(writeByte));
        NetMsg.SendMsg(9183, writeByte, true);
    }
    public void OnApplyShellCost(Util.ByteBuffer readBytes)
    {

    }
    #endregion
}

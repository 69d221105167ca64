/*
 * Keeps the player's advanced shell state under HandlerType.AdvancedShell. It holds per-shell
 * stock and build progress keyed by shell id, per-fight-type setup groups, the panel's current
 * selection and build count, and both sides' shell ids, counts and fire counts for the current
 * battle. IsEnd always reports true, and GetBuildRemainTime derives the seconds left from a
 * shell's progress entry.
 */
using System.Collections.Generic;

/// <summary>
/// 先进炮弹（HandlerType.AdvancedShell）：库存与建造、各战斗类型的装配，以及本场战斗双方的炮弹数与发射数
/// </summary>
public class AdvancedShellController : IHandler
{
    private Player player;

    public Dictionary<int, AdvancedShellItemInfo> shellInfoList = new Dictionary<int, AdvancedShellItemInfo>();
    public Dictionary<int, UseTypeGroupInfo> groupInfoList = new Dictionary<int, UseTypeGroupInfo>();

    public int curSelectID;         //选中建造的炮弹
    public int buildCount = 1;      //建造数量
    public int selectFightID;       //选中装配的战斗类型
    public bool isBuild;

    //本场战斗
    public string enemyID = "0";
    public int myShellId;
    public int myShellCount;
    public int myFireCount;
    public int enemyShellId;
    public int enemyShellCount;
    public int enemyFireCount;
    public bool playerCanUse;
    public bool enemyCanUse;
    public bool shellSwitch = true;
    public bool getShellOver;

    public HandlerType GetHanderType()
    {
        return HandlerType.AdvancedShell;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public AdvancedShellItemInfo GetShellInfo(int shellId)
    {
        AdvancedShellItemInfo info;
        // Returns null for an id with no entry, which the panel shows as zero stock.
        return shellInfoList.TryGetValue(shellId, out info) ? info : null;
    }

    /// <summary>
    /// 建造中的炮弹剩余秒数
    /// </summary>
    public int GetBuildRemainTime(int shellId)
    {
        AdvancedShellItemInfo info = GetShellInfo(shellId);
        if (info == null || info.buildStatus == 0)
        {
            return 0;
        }
        // remainingTime is the total time and passTime the elapsed part, so 600 and 450 give 150;
        // the clamp turns an overrun into 0 instead of a negative value.
        return System.Math.Max(0, info.remainingTime - info.passTime);
    }
}

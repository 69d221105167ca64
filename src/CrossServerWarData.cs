/*
 * Data holders for the cross-server war, filled by the network handlers: one type for each player
 * slot, enemy or rank entry, one for the overall war state, and one for each chat line. Their
 * boolean properties turn state bytes into the conditions the panel tests. Several properties
 * split a "name@server" string at '@' into its parts. The chat type also builds its own title and
 * body by filling placeholders in configured strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CrossServerWarPlayerData
{
    public string playerId = string.Empty;
    public string playerName = string.Empty;
    public string playerUnion = string.Empty;
    public Byte positionId;
    public Byte sign;
    public Byte playerLv;
    public int playerFightPower;
    public ushort playerRank;
    public Byte playerIcon;
    public int receiveBuffNum;
    /// <summary>
    /// Filled with the enemy's ships when a fight reply arrives.
    /// </summary>
    List<AbsWarship> shipList = new List<AbsWarship>();

    public bool IsPlayerInPosition
    {
        get
        {
            if (sign == 1)
            {
                return true;
            }
            return false;
        }
    }

    public List<AbsWarship> GetShipList()
    {
        return shipList;
    }

    public string PlayerName
    {
        get
        {
            // Split at '@': "abc@s1" gives "abc", and a name with no '@' is returned whole.
            string[] name = playerName.Split('@');
            if (name.Length > 1)
            {
                return name[0];
            }
            return playerName;
        }
    }

    public string ServerName
    {
        get
        {
            // "abc@s1" gives "s1", and a name with no '@' gives an empty string.
            string[] name = playerName.Split('@');
            if (name.Length > 1)
            {
                return name[1];
            }
            return string.Empty;
        }
    }
}

public class CrossServerWarData
{
    /// <summary>
    /// A value of -1 means there is no previous rank, which IsNoLastRank tests.
    /// </summary>
    public short lastRank;
    /// <summary>
    /// 0 locked, 1 promotion, 2 finals, 3 viewer; any other value makes IsWarDataError true.
    /// </summary>
    public Byte stateSign;
    /// <summary>
    /// Tested apart from stateSign: 0 is closed and also counts as waiting for promotion, 1 is
    /// waiting for promotion, 2 is in promotion and 3 is waiting for the finals.
    /// </summary>
    public Byte warStateSign;
    public int openTime;
    public ushort selfRank;
    public int warEndTime;
    public int receiveBuffNum;
    public ushort improveAtk;
    public ushort improveHp;
    public ushort onceImproveAtk;
    public ushort onceImproveHp;
    public ushort maxImproveProp;
    public Byte giveBuffNum;
    public Byte maxGiveBuffNum;
    public ushort giveBuffCostDiamond;
    public Byte chatCostDiamond;
    List<CrossServerWarPlayerData> crossServerWarPlayerDataList = new List<CrossServerWarPlayerData>();
    public bool IsWarViewer
    {
        get
        {
            if (stateSign == 3)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsNoLastRank
    {
        get
        {
            if (lastRank == -1)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsWarFieldLocked
    {
        get
        {
            if (stateSign == 0)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsWarDataError
    {
        get
        {
            // True only when stateSign is none of 0 to 3, for example 4.
            if (this.IsWarFieldLocked || this.IsPromoteWar || this.IsFinalsWar || this.IsWarViewer)
            {
                return false;
            }
            return true;
        }
    }
    public bool IsPromoteWar
    {
        get
        {
            if (stateSign == 1)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsFinalsWar
    {
        get
        {
            if (stateSign == 2)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsWaitPromotoWar
    {
        get
        {
            if (warStateSign == 0 || warStateSign == 1)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsWaitFinalWar
    {
        get
        {
            if (warStateSign == 3)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsWarClosed
    {
        get
        {
            if (warStateSign == 0)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsInPromoteWar
    {
        get
        {
            if (warStateSign == 2)
            {
                return true;
            }
            return false;
        }
    }

    public List<CrossServerWarPlayerData> GetCorssServerWarPlayerDataList()
    {
        return crossServerWarPlayerDataList;
    }
}

public class CrossServerWarChatInfo
{
    public byte chatType;
    public string playerName;
    public string targetName;
    public int playerRank;
    public string serverName;
    public int index;
    public string text;

    public string title
    {
        get
        {
            string str = string.Empty;
            switch ((CrossServerWarChatType)chatType)
            {
                case CrossServerWarChatType.CHAT:
                    // For chat lines, {SERVER} in the configured string is filled with the part of
                    // playerName after '@'.
                    str = Config.ConfigString[3578].Replace("{SERVER}", SpliteServer);
                    return str.Replace("{SERVER}", serverName);
                case CrossServerWarChatType.FIGHT_REPORT:
                    return Config.ConfigString[3579];
                case CrossServerWarChatType.RECEIVE_BUFF:
                    return Config.ConfigString[3580];
                case CrossServerWarChatType.NOTICE:
                    return Config.ConfigString[3581];
                default:
                    return string.Empty;
            }
        }
    }

    public string context
    {
        get
        {
            string str = string.Empty;
            switch ((CrossServerWarChatType)chatType)
            {
                case CrossServerWarChatType.CHAT:
                    // Chat shows the name before '@' and the text inside colour tags. Report and
                    // buff lines fill {PLAYER} and {TARGET} with the full names, '@' part
                    // included, and reports also fill {RANK} with the already shifted rank.
                    return "[ff5d0d]" + SpliteName + ":[-][ffffff]" + text;
                case CrossServerWarChatType.FIGHT_REPORT:
                    str = Config.ConfigString[3582].Replace("{PLAYER}", playerName);
                    str = str.Replace("{TARGET}", targetName);
                    return str.Replace("{RANK}", playerRank.ToString());
                case CrossServerWarChatType.RECEIVE_BUFF:
                    str = Config.ConfigString[3583].Replace("{PLAYER}", playerName);
                    return str.Replace("{TARGET}", targetName);
                case CrossServerWarChatType.NOTICE:
                    return "[ff0000]" + text;
                default:
                    return string.Empty;
            }
        }
    }
    string SpliteName
    {
        get
        {
            string[] name = playerName.Split('@');
            if (name.Length > 1)
            {
                return name[0];
            }
            return playerName;
        }
    }

    string SpliteServer
    {
        get
        {
            string[] name = playerName.Split('@');
            if (name.Length > 1)
            {
                return name[1];
            }
            return string.Empty;
        }
    }

    string SpliteTargetName
    {
        get
        {
            // Unlike SpliteName, returns an empty string when targetName has no '@'.
            string[] name = targetName.Split('@');
            if (name.Length > 1)
            {
                return name[0];
            }
            return string.Empty;
        }
    }
}

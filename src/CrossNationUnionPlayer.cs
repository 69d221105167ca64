/// <summary>
/// Holds one union-war player's raw server fields and derives display values from them. CompareTo
/// sorts by union duty, highest first, then by fightPower, highest first, and throws if obj is null
/// or another type. A deadSign above 1 means dead, an npcSign above 0 means NPC, and only a
/// protectSign of exactly 1 means protected. The name "srv@Bob" gives PlayerName "Bob" and
/// ServerName "srv"; without "@" the whole name and an empty server come back. PlayerId and UnionId
/// parse the last dot-separated part, PlayerId is 0 without a dot, and the constructor's empty
/// strings keep the splits working on unset fields.
/// </summary>
public class CrossNationUnionPlayer : System.IComparable
{
    public string playerUnionId;
    public string playerId;
    public string playerName;
    public string playerUnionName;
    public byte playerNationId;
    public byte playerUnionDuty;
    public byte npcSign;
    public int fightPower;
    public int hpPercent;
    public byte protectSign;
    public byte deadSign;

    public CrossNationUnionPlayer()
    {
        this.playerUnionId = string.Empty;
        this.playerId = string.Empty;
        this.playerName = string.Empty;
        this.playerUnionName = string.Empty;
    }

    public int CompareTo(object obj)
    {
        int result;
        if (((CrossNationUnionPlayer)obj).playerUnionDuty == this.playerUnionDuty)
        {
            result = ((CrossNationUnionPlayer)obj).fightPower.CompareTo(this.fightPower);
        }
        else
        {
            result = ((CrossNationUnionPlayer)obj).playerUnionDuty.CompareTo(this.playerUnionDuty);
        }
        return result;
    }

    private GuildController guildController
    {
        get
        {
            return (object)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        }
    }

    public bool IsSelfUnion
    {
        get
        {
            bool result;
            if (!this.UnionId.Equals(this.guildController.MyGuild.id))
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public bool isDead
    {
        get
        {
            bool result;
            if (this.deadSign <= 1)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public bool isNPC
    {
        get
        {
            bool result;
            if (this.npcSign <= 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public bool isProtecting
    {
        get
        {
            bool result;
            if (this.protectSign != 1)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public NationInfo nationInfo
    {
        get
        {
            return NationPool.GetNationInfo(this.playerNationId);
        }
    }

    public int PlayerId
    {
        get
        {
            string[] parts = this.playerId.Split(new char[] {'.'});
            int id = 0;
            if (parts.Length > 1)
            {
                int.TryParse(parts[(parts.Length - 1)], out id);
            }
            return id;
        }
    }

    public string PlayerName
    {
        get
        {
            string[] parts = this.playerName.Split(new char[] {'@'});
            if (parts.Length > 1)
            {
                return parts[1];
            }
            return this.playerName;
        }
    }

    public string ServerName
    {
        get
        {
            string[] parts = this.playerName.Split(new char[] {'@'});
            if (parts.Length > 1)
            {
                return parts[0];
            }
            return string.Empty;
        }
    }

    public int UnionId
    {
        get
        {
            string[] parts = this.playerUnionId.Split(new char[] {'.'});
            int id = 0;
            if (parts.Length > 0)
            {
                int.TryParse(parts[(parts.Length - 1)], out id);
            }
            return id;
        }
    }

    public string UnionName
    {
        get
        {
            string[] parts = this.playerUnionName.Split(new char[] {'.'});
            if (parts.Length > 1)
            {
                return parts[1];
            }
            return string.Empty;
        }
    }
}

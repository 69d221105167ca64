/// <summary>
/// Holds one player's row in a world boss ranking: rank, damage, guild details and rewards, all set
/// directly by callers. PosToString turns the guild position into a label from Config.ConfigString
/// entries 32 to 35, and any position not listed gets the same label as Normal.
/// </summary>
public class WorldBossPlayer
{
    public int Id;
    public string Name;
    public int Rank;
    public int DamageNum;
    public byte Icon;
    public byte Lv;
    public string GuildName;
    public int DamagePercent;
    public GuildPosition Pos;
    public int RewardGold;
    public int RewardMedals;
    public int playerOldDamage;

    public WorldBossPlayer()
    {
    }

    public string PosToString
    {
        get
        {
            switch (Pos)
            {
                case GuildPosition.Normal: //普通
                    return Config.ConfigString[32];
                case GuildPosition.Officer: //军官 
                    return Config.ConfigString[33];
                case GuildPosition.VicePresident: //副主席
                    return Config.ConfigString[34];
                case GuildPosition.President: //主席
                    return Config.ConfigString[35];
                default:
                    return Config.ConfigString[32];
            }
        }
    }
}

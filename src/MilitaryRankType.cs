/// <summary>军衔 (MilitaryRankInfo.id)</summary>
public enum MilitaryRankType
{
}

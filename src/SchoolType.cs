/// <summary>玩家阵营 (byte on the wire)</summary>
public enum SchoolType
{
    angel = 1,
}

/// <summary>
/// 战斗阵营：0 为己方（Self/Our/Own/Friend 同值），1 为敌方
/// </summary>
public enum FightCamp
{
    Self = 0,
    Our = 0,
    Own = 0,
    Friend = 0,
    Enemy = 1,
}

/// <summary>
/// Data record of a level's price and its player level, credit and rank requirements.
/// </summary>
public class DrawBlueMapInfo
{
	public byte id;

	public byte level;

	public ushort price;

	public byte needLv;

	public int needCredit;

	public byte needRankLv;
}

/// <summary>
/// Cost to raise a skill from level: gold plus an item id and count.
/// </summary>
public class SpellUpInfo
{
	public int level;

	public int uplevelNeedGold;

	public string uplevelNeedItemAndNum;

	public int needItemId;

	public int needItemNum;

	public SpellUpInfo()
	{
	}
}

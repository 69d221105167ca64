/// <summary>
/// Plain data record holding an id plus an item id and an item count.
/// </summary>
public class CvPageConvertInfo
{
	public int id;

	public int convertNeedItemId;

	public int convertNeedItemNum;
}

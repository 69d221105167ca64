/*
 * The open-box activity page. Its three labels show box and key counts for the gold, silver and
 * bronze boxes. The buttons pass the box type as a string, which is turned into a BoxData holding
 * only that type and sent to ActivityController.
 */
using UnityEngine;

/// <summary>
/// 开宝箱活动页: 金/银/铜宝箱和钥匙的数量, 开一个或全部 (最多10个)
/// </summary>
public class OpenBoxItemGroup : AbsActivityItemGroup
{
    public UILabel labGold;
    public UILabel labSilver;
    public UILabel labBronze;

    static BoxData Box(BoxData.BOX_TYPE type)
    {
        BoxData data = new BoxData();
        data.boxType = (byte)type;
        return data;
    }

    static string Count(BoxData data)
    {
        // Formats the count as boxes over keys, for example "3/5".
        return data.boxCount + "/" + data.keyCount;
    }

    public override void Refresh()
    {
        labGold.text = Count(Box(BoxData.BOX_TYPE.GOLD));
        labSilver.text = Count(Box(BoxData.BOX_TYPE.SILVER));
        labBronze.text = Count(Box(BoxData.BOX_TYPE.BRONZE));
    }

    /// <summary>开一个: 1金 2银 3铜 (UIButtonMessage的参数)</summary>
    public void OnOpen(string type)
    {
        // byte.Parse throws if the button's argument is not a number from 0 to 255.
        activityController.ApplyOpenBox(false, Box((BoxData.BOX_TYPE)byte.Parse(type)));
    }

    public void OnOpenAll(string type)
    {
        // Identical to OnOpen, except that true asks ActivityController to open all of that type.
        activityController.ApplyOpenBox(true, Box((BoxData.BOX_TYPE)byte.Parse(type)));
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.OPEN_BOXES;
    }
}

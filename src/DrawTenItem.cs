/*
 * Shows one ten-draw result slot. DrawBlueMapPanel sets its index and then its value, and Refresh
 * uses that index to find a substitute id in perfectFailDic.
 */
using UnityEngine;

public class DrawTenItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labTip;

    private DrawResultItemData drawResultItemData;
    private byte index;

    public void SetItemValue(object item)
    {
        drawResultItemData = (DrawResultItemData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return drawResultItemData;
    }

    /// <summary>
    /// A perfect item with a substitute at this index shows tip 995 with the original item and
    /// count, then switches the name and icon lookups to the substitute. A perfect item whose
    /// lookups fail logs both lookups and the id instead of naming it. A non-perfect item shows its
    /// name and a green count, such as x5.
    /// </summary>
    public void Refresh()
    {
        DrawBlueMapResult result = shipFactoryController.drawBlueMapResult;
		BackpackInfo backpackInfo = ItemPool.GetBackPackInfo(drawResultItemData.infoId);

		if (drawResultItemData.IsPerfect)
		{
			WarshipConvertInfo convertInfo = BattleShipFactoryPool.GetWarshipConvertInfo(drawResultItemData.infoId);

			if (result.perfectFailDic.ContainsKey(index))
			{
				string tipString = Config.ConfigString[995].Replace("{ItemName}", 
                        Config.GetColorFormLv(shipFactoryController.selectDrawMapData.level) + backpackInfo.name + "[-]");
                // The config text holds a literal backslash-n, which is turned into a real line
                // break here.
                tipString = tipString.Replace("\\n", "\n");
                labTip.text = tipString.Replace("{ItemCount}", drawResultItemData.itemCount.ToString());
				backpackInfo = ItemPool.GetBackPackInfo(result.perfectFailDic[index]);
				convertInfo = BattleShipFactoryPool.GetWarshipConvertInfo(result.perfectFailDic[index]);
			}
			else
			{
				labTip.text = string.Empty;
			}

            if (convertInfo != null && backpackInfo != null)
            {
                string str = Config.GetColorFormLv(convertInfo.warshipStar) + convertInfo.warshipName + "[-]\n" + backpackInfo.name + "[00ff00]x1";
                labName.text = str.Replace("\\n", "\n");
            }
            else
            {
                Debug.LogError("mapInfo = " + convertInfo);
                Debug.LogError("info = " + backpackInfo);
                Debug.LogError("InfoId = " + drawResultItemData.infoId);
            }
		}
		else
		{
			labTip.text = string.Empty;
            labName.text = (backpackInfo != null ? backpackInfo.name : string.Empty) + "[00ff00]x" + drawResultItemData.itemCount;
		}

        icon.SetIcon(backpackInfo);
    }

    /// <summary>
    /// Must be called before SetItemValue, since Refresh reads the index.
    /// </summary>
    public void SetIndex(byte index)
    {
        this.index = index;
    }

    private ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        }
    }

    /// <summary>
    /// Plays the ten-draw turn sound when this method is called.
    /// </summary>
    public void AnimationStart()
    {
        MusicManager.instance.Play(AudioConfig.turnTen, null);
    }
}

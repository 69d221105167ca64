/*
 * Shows an item's name, owned count, obtain text, description and icon, looked up by id in
 * ItemPool and the player's backpack. An unknown id blanks the name, count and info fields and
 * hides the icon.
 */
using System;
using UnityEngine;

public class GoodsDetailTip : MonoBehaviour
{
    public UILabel Label_Name;
    public UILabel Label_Count;
    public UILabel Label_Info;
    public UILabel Label_Text;
    public UIIcon Icon;

    private BackpackController backpackControler
    {
        get
        {
            return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        }
    }

    public void SetGoods(int goodsId)
    {
        BackpackInfo newBackpackInfo = null;
        newBackpackInfo = ItemPool.GetBackPackInfo(goodsId);
        if (newBackpackInfo != null)
        {
            Label_Name.text = newBackpackInfo.name;
            // The count comes from the backpack entry for the item. No entry means the player owns
            // none, which is shown as "0".
            BackpackData backData = backpackControler.GetData(newBackpackInfo.id);
            if (backData != null)
            {
                Label_Count.text = backData.num.ToString();
            }
            else
            {
                Label_Count.text = "0";
            }

            Label_Info.text = newBackpackInfo.getDescription;

            // Turns literal backslash-n sequences in the stored text into real line breaks.
            Label_Text.text = newBackpackInfo.description.Replace("\\n", "\n");

            NGUITools.SetActive(Icon.gameObject, true);
            Icon.SetIcon(Config.PropIconPath + newBackpackInfo.icon, 68, 68);
        }
        else
        {
            // Label_Text is not cleared in this branch, so it keeps text from any earlier call.
            Label_Name.text = string.Empty;
            Label_Count.text = string.Empty;
            Label_Info.text = string.Empty;
            NGUITools.SetActive(Icon.gameObject, false);
        }
    }

    public void BtnClose()
    {
        NGUITools.Destroy(gameObject);
    }
}

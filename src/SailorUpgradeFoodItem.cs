/*
 * Shows one required upgrade item as its icon plus an owned/needed count, where the owned number
 * comes from the backpack by item id. SetNeedCount must precede SetItemValue, since SetItemValue
 * refreshes at once.
 */
using UnityEngine;

public class SailorUpgradeFoodItem : MonoBehaviour,IItemValue
{
    public UIIcon icon;
    public UILabel labFoodCount;
    BackpackInfo backpackInfo;
    private int needCount;

    BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }

    public void SetItemValue(System.Object item)
    {
        backpackInfo = (BackpackInfo)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return backpackInfo;
    }

    public void Refresh()
    {
        if (backpackInfo != null)
        {
            BackpackData backpackData = backpackController.GetData(backpackInfo.id);
            if (backpackData != null)
            {
                icon.SetIcon<BackpackInfo>(backpackInfo);
                // E.g. 3 owned and 5 needed shows 3/5.
                labFoodCount.text = backpackData.num.ToString() + '/' + needCount;
            }
            else
            {
                icon.SetIcon<BackpackInfo>(backpackInfo);
                // An item with no backpack entry counts as 0 owned.
                labFoodCount.text = 0 + "/" + needCount;
            }
        }
        else
        {
            // A null item shows 0/0 whatever needCount holds.
            icon.SetIcon<BackpackInfo>(backpackInfo);
            labFoodCount.text = "0/0";
        }

    }

    public void SetNeedCount(int needCount)
    {
        this.needCount = needCount;
    }
}

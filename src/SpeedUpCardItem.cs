/*
 * One speed-up card slot. SetItemValue shows a BackpackData's count and icon, SetTimeToDimTip
 * stores the parameter string, and UseSpeedUpCard sends one card of that item, with those
 * parameters, through BackpackAction.
 */
using UnityEngine;

public class SpeedUpCardItem : MonoBehaviour,IItemValue
{

    public UILabel countLabel;

    public UIIcon icon;
    private BackpackData data;
    private TimeToDimTip timeToDimTip;
    private string SpeedUpCardParameters;
    public void SetTimeToDimTip(TimeToDimTip tTimeToDimTip,string tSpeedUpCardParameters)
    {
        timeToDimTip = tTimeToDimTip;
        SpeedUpCardParameters = tSpeedUpCardParameters;
    }
    public void SetItemValue(object item)
    {
        data = (BackpackData)item;
        countLabel.text = data.num.ToString();
        icon.SetIcon(data);
    }

    public object GetItemValue()
    {
        return data;
    }

    public void UseSpeedUpCard()
    {
        BackpackAction.GetInstance().UseSpeedUpCard(data.id, 1, SpeedUpCardParameters);
    }
}

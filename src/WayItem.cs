using UnityEngine;

/// <summary>
/// 获取途径: a stage that drops the item; clicking opens the stage map
/// </summary>
public class WayItem : MonoBehaviour, IItemValue
{
    public UILabel labName;
    private int guankaId;

    public void SetItemValue(object item)
    {
        guankaId = (int)item;
        GuankaMapInfo info = GuankaPool.GetInstance().GetGuankaInfo(guankaId);
        labName.text = info == null ? guankaId.ToString() : info.name;
    }

    public object GetItemValue()
    {
        return guankaId;
    }

    public void OnClick()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuanKaPanel, true);
    }
}

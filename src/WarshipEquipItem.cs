/*
 * Shows one piece of warship equipment in a grid cell. SetItemValue takes a WarshipEquipData,
 * fills the name, level, icon, type sprite, equipped flag and stars, then sets the selection
 * highlight by comparing with the backpack controller's current item. A click goes to the
 * select-equipment popup when selectTip is set, and to the backpack panel otherwise.
 */
using UnityEngine;

/// <summary>
/// 战舰装备图标项（背包装备页、选择装备弹窗）
/// </summary>
public class WarshipEquipItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UISprite tinyType;
    public GameObject Select;
    public GameObject equipFlag;
    public GameObject[] stars;
    public SelectWarshipEquipTip selectTip;     //在选择装备弹窗中时由弹窗设置
    private WarshipEquipData data;

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    public void SetItemValue(object item)
    {
        data = item as WarshipEquipData;
        // Returns without touching the labels, so a cell given null, or data without equipInfo,
        // keeps whatever it showed before.
        if (data == null || data.equipInfo == null)
        {
            return;
        }
        nameLabel.text = data.equipInfo.name;
        levelLabel.text = "Lv" + data.level;
        icon.SetIcon(Config.PropIconPath + data.equipInfo.icon, 68, 68);
        tinyType.spriteName = Config.GetTinyTypeSprite(data.equipInfo.tinyType);
        equipFlag.SetActive(data.IsEquip);
        if (stars != null)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                // Star i is shown when i is below data.star: with 5 star objects and star 3, the
                // first three are shown and the last two hidden.
                stars[i].SetActive(i < data.star);
            }
        }
        ClickOne();
    }

    public object GetItemValue()
    {
        return data;
    }

    public void ClickOne()
    {
        // Compares by reference with the backpack controller's CurData, so only the cell holding
        // that same object is highlighted.
        Select.SetActive(data != null && backpackController.CurData == data);
    }

    public void ActiveCollider(bool active)
    {
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            boxCollider.enabled = active;
        }
    }

    void OnClick()
    {
        if (data == null)
        {
            return;
        }
        if (selectTip != null)
        {
            selectTip.OnSelect(data);
            return;
        }
        BackpackPanel panel = PanelManager.GetInstance().GetPanel(Config.BackpackPanel) as BackpackPanel;
        if (panel != null)
        {
            panel.ClickOnItem(data);
        }
    }
}

/*
 * One rank tab in the rank list. SetItemValue takes a MilitaryRankInfo and stores its id as
 * militaryRankType. Selecting the tab writes that type to the controller's curMilitaryType and
 * lets an existing MilitaryRankPanel update the selection and request a new enemy list.
 */
using UnityEngine;

public class MilitaryRankItem : MonoBehaviour {
    public MilitaryRankType militaryRankType;
    public UILabel unselectedMilitaryRankName;
    public UILabel selectedMilitaryRankName;
    public UIToggle toggle;

    public void SetSelected()
    {
        toggle.value = true;
    }

    public void SetUnSelected()
    {
        toggle.value = false;
    }

    MilitaryRankController militaryRankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController; }
    }

    public void SetItemValue(object param)
    {
        MilitaryRankInfo info = param as MilitaryRankInfo;
        militaryRankType = (MilitaryRankType)info.id;
        unselectedMilitaryRankName.text = info.militaryName;
        selectedMilitaryRankName.text = info.militaryName;
    }

    public void OnSelectMilitaryRank()
    {
        // Set before notifying the panel, because OnSelectRank reads curMilitaryType to mark tabs
        // and fetch enemies.
        militaryRankController.curMilitaryType = (byte)militaryRankType;
        MilitaryRankPanel panel = PanelManager.GetInstance().GetPanel(Config.MilitaryRankPanel) as MilitaryRankPanel;
        if (panel != null)
        {
            panel.OnSelectRank();
        }
    }
}

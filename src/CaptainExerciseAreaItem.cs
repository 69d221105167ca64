/*
 * Shows one training area's name in a list and, when chosen, makes that area the selected type on
 * the shared CaptainExerciseController, closes the area list on an open SchoolPanel, and refreshes
 * the current panel.
 */
using UnityEngine;

public class CaptainExerciseAreaItem : MonoBehaviour
{
    public UILabel nameLabel;

    private CaptainExerciseInfo info;
    public CaptainExerciseAreaItem()
    {

    }

    public void SetItem(CaptainExerciseInfo tInfo)
    {
        this.info = tInfo;
        if (info != null)
        {
            // The "[b]" prefix is label markup for bold text; with null info the label keeps its
            // previous text.
            this.nameLabel.text = "[b]" + info.name;
        }
    }

    /// <summary>
    /// Expects SetItem to have been called with non-null info, since info.TypeID is read without a
    /// check.
    /// </summary>
    public void Select()
    {
        SchoolPanel panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        if (panel != null)
        {
            panel.captainExercisePanel.HideAreaList();
        }
        this.captainExerciseController.selectTypeId = info.TypeID;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private CaptainExerciseController captainExerciseController
    {
        get
        {
            return (CaptainExerciseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CaptainExercise);
        }
    }
}

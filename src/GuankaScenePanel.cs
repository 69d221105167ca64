/*
 * Shows one SceneItem per scene of the current level and a total star count, and lets the player
 * switch between the Normal, Hard and VeryHard levels. Start looks up the controller and fills the
 * items, and Refresh, which depends on that lookup, refills them and the star total. Scene items
 * and star totals come from GuankaPool's list, with a null entry in the controller's list leaving
 * that slot empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuankaScenePanel : BasePanel
{
    public List<SceneItem> SceneList;
    private GuankaController guankaController = null;
    public UINum StarNum;
    // Use this for initialization
    void Start()
    {
        // Refresh and the Chose handlers use this field, so they must not run before Start has
        // assigned it.
        guankaController =
                   (GuankaController)GameManager.GetInstance()
                                                .GetPlayer()
                                                .GetHandler(HandlerType.GUANKA);

      var sceneInfoList = GuankaPool.GetInstance().
          GetSceneList((int)guankaController.CurrentGuankaLevel);
        // The loop bound comes from the pool, so SceneList and the controller's list for the level
        // must be at least as long as the pool's list.
        for (var i = 0; i < sceneInfoList.Count; i++)
        {
            if (guankaController.GetSceneList((int)guankaController.CurrentGuankaLevel)[i] != null)
            {
                SceneList[i].SetItemValue(guankaController.GetSceneList((int)guankaController.CurrentGuankaLevel)[i]);
            }
            else
            {
                SceneList[i].SetItemValue(null);
            }
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        // The total starts from the controller's StarNum, and each scene present in the
        // controller's list adds its pool entry's HasStarNum.
        StarNum.num = guankaController.StarNum;

        var sceneInfo = GuankaPool.GetInstance().GetSceneList((int) guankaController.CurrentGuankaLevel);
        for (var i = 0; i < sceneInfo.Count; i++)
        {
            if (guankaController.GetSceneList((int)guankaController.CurrentGuankaLevel)[i] != null)
            {
                SceneList[i].SetItemValue(guankaController.GetSceneList((int)guankaController.CurrentGuankaLevel)[i]);
                StarNum.num += sceneInfo[i].HasStarNum;
            }
            else
            {
                SceneList[i].SetItemValue(null);
            }
        }
    }

    void ChoseHard(GameObject sender)
    {
        guankaController.CurrentGuankaLevel = GuankaLevel.Hard;
        Refresh();
    }

    void ChoseNormal(GameObject sender)
    {
        var toggle = sender.GetComponent<UIToggle>();
        // Acts only when the toggle is switched on, so its switch-off event does nothing.
        if (toggle != null && toggle.value)
        {
            guankaController.CurrentGuankaLevel = GuankaLevel.Normal;
            Refresh();
        }
    }

    void ChoseVeryHard()
    {
        guankaController.CurrentGuankaLevel = GuankaLevel.VeryHard;
        Refresh();
    }

    void ReturenBack()
    {
        PanelManager.GetInstance().ShowPanel("PlayerPanel", false);
    }

    void Check()
    {
        PanelManager.GetInstance().ShowPanel("GuankaMapPanel", false);
    }

}

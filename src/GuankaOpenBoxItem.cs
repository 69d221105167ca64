/*
 * Fills the scene reward-box popup: it shows the scene's star count out of 18 and its name, and
 * passes the scene and each index 0 to 2 to the three box items. The share button is shown only
 * when sharing is allowed and the scene's HasStarNum is exactly 18. Share closes the popup and
 * picks the normal or hard share call by the scene's quality.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuankaOpenBoxItem : MonoBehaviour
{
    public UILabel label_num;
    public GuankaSceneInfo sceneInfo;
    public UILabel label_name;
    public GameObject btn_share;

    public List<GuankaBoxItem> ItemList;

    private GuankaController guankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
    }

    public void SetItemValue(GuankaSceneInfo info)
    {
        sceneInfo = info;
        var num = 0;
        num = guankaController.GetStarsForThisScene(sceneInfo);
        label_num.text = num + "/18";
        label_name.text = info.GetCountName +" "+ info.GetSceneName;

        // ItemList must hold at least three box items, one per reward box.
        for (var i = 0; i < 3; i++)
        {
            ItemList[i].SetItemValue(info, i);
        }


        if (ShareManager.GetInstance().CanShare())
        {
           
            if (info.HasStarNum == 18)
            {

         
                btn_share.SetActive(true);
            }
            else
            {
                btn_share.SetActive(false);
            }
        }
        else
        {
            btn_share.SetActive(false);
        }

    }

    public void Closed()
    {
        gameObject.SetActive(false);
    }

    public void Share()
    {
        Closed();
        // Quality 1 selects the normal share call; any other quality selects the hard one.
        if (sceneInfo.quality == 1)
        {
            ShareManager.GetInstance().Share_NarmalGuanka(AccountControl.Channel, sceneInfo.GetSceneName);
        }
        else
        {
            ShareManager.GetInstance().Share_HardGuanka(AccountControl.Channel, sceneInfo.GetSceneName);
        }
    }
}

using UnityEngine;

public class MyAskListItem : MonoBehaviour, IItemValue
{
    private myAskItemInfo myAskInfo;
    public int myAskQuestionsNums;
    public GameObject uibg;
    public UILabel myAskEnum ;
    public UILabel myAskDesc;
    public UILabel GmReplyDesc;
    public GameObject uiCornerMark;


    GmOnLineContoller gmonlineController
    {
        get
        {
            return (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline);
        }
    }

    public void SetItemValue(object item)
    {
        myAskInfo = (myAskItemInfo)item;

        string str = myAskInfo.askTitle;
        if (str.Length > 6)
        {
            string _str = str.Remove(6);
            myAskEnum.text = _str;
        }
        else
        {
            myAskEnum.text = myAskInfo.askTitle;
        }
        if (myAskInfo.askSort == 1)
        {
            Gm0nlinepanel.GetInstance().myAskDesc.text = myAskInfo.myAskQuestionsDescInfo;
            Gm0nlinepanel.GetInstance().gmReplyDesc.text = myAskInfo.GmReplyDesc;
            myAskEnum.gameObject.SetActive(true);
        }
        if (myAskInfo.status == 1)
        {
            if (!myAskInfo.isCheckQuestion)
            {
                uiCornerMark.SetActive(true);
            }
        }
        else
        {
            uiCornerMark.SetActive(false);
        }
    }

    public void clickItemBT()
    {
        gmonlineController.Cur_Info = myAskInfo;
        gmonlineController.Cur_Info.isCheckQuestion = true;
        myAskInfo.status = 0;


        Gm0nlinepanel.GetInstance().getClickItemBT(this, myAskInfo);
        uiCornerMark.gameObject.SetActive(false);
        if (Gm0nlinepanel.GetInstance() != null)
        {
            Gm0nlinepanel.GetInstance().RefreshGmPanel();
        }
    }
    public void SetReplylight()
    {
        myAskDesc.gameObject.SetActive(true);
        GmReplyDesc.gameObject.SetActive(true);
        myAskEnum.color=Color.green;
    }


    public void setReplyDark()
    {
        myAskDesc.gameObject.SetActive(false);
        GmReplyDesc.gameObject.SetActive(true);
        myAskEnum.color =new Color(0.29f, 0.79f, 1);
    }

    public object GetItemValue()
    {
        return myAskInfo;
    }
}

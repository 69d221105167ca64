/*
 * Confirmation dialog for firing officers. Refresh shows the goods, gold and officer points that
 * OfficerHandler holds for the pending fire. SureToFire sends the id of every officer in
 * SelectCapList, which FireBtnMethod fills beforehand, and then destroys the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class FireCaptainItem : MonoBehaviour
{
    public List<GoodsItem> GoodsList;
    public UILabel Label_Gold;
    public UILabel Label_CaptainPoint;
    public GameObject goldObj;
    public GameObject captainPointObj;

    private OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }

    /// <summary>
    /// Fills the goods slots in order and clears the slots past the data count with null. Data
    /// items beyond the slot count are not shown.
    /// </summary>
    public void SetItem(List<BackpackData> datalist)
    {
        for (int i = 0; i < GoodsList.Count; i++)
        {
            if (i < datalist.Count)
            {
                GoodsList[i].SetItemValue(datalist[i]);
            }
            else
            {
                GoodsList[i].SetItemValue(null);
            }
        }
    }
    public void Refresh()
    {
        SetItem(captainController.FireOfficerGoods);
        // Gold and points show only when above 0. In the America area, Currency.ToChineseK formats
        // them; elsewhere the raw number is shown.
        if (captainController.FireOfficerGoldNum > 0)
        {
            goldObj.SetActive(true);
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                Label_Gold.text = Currency.ToChineseK(captainController.FireOfficerGoldNum);
            else
                Label_Gold.text = captainController.FireOfficerGoldNum.ToString();
        }
        else
        {
            goldObj.SetActive(false);
        }

        if (captainController.FireOfficerPoint > 0)
        {
            captainPointObj.SetActive(true);
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                Label_CaptainPoint.text = Currency.ToChineseK(captainController.FireOfficerPoint);
            else
                Label_CaptainPoint.text = captainController.FireOfficerPoint.ToString();
        }
        else
        {
            captainPointObj.SetActive(false);
        }


    }
    /// <summary>
    /// 确认
    /// </summary>
    public void SureToFire()
    {
        #region 向服务器请求解雇
        // An empty selection sends nothing and shows tip 22032. The dialog closes in both cases.
        if (captainController.SelectCapList.Count > 0)
        {
            List<int> capIdList = new List<int>();
            for (int i = 0; i < captainController.SelectCapList.Count; i++)
            {
                capIdList.Add(captainController.SelectCapList[i].id);
            }
            OfficerAction.GetInstance().FireCaptain(capIdList);
        }
        else
        {
            TipManager.GetInstance().ShowTip(22032, null, null, null, null);
        }


        #endregion
        Closed();
    }
    /// <summary>
    /// 关闭取消
    /// </summary>
    public void Closed()
    {
        NGUITools.Destroy(gameObject);
    }
}

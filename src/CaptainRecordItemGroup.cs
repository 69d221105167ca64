/*
 * Shows the famous-captain record prices and remaining gold recruits from
 * ActivityController.captainRecordData, and lists the pieces a recruit returned. The buttons only
 * send requests through ActivityAction; the labels change only when Refresh is called again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 学院里的名将录：招募价格、剩余金币招募次数，以及十连招募得到的船长碎片
/// </summary>
public class CaptainRecordItemGroup : MonoBehaviour
{
    public UILabel labGoldPrice;
    public UILabel labDiamondPrice;
    public UILabel labDiamondPriceTen;
    public UILabel labGoldNum;
    public GameObject resultObj;
    public UILabel labResult;

    private ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }

    public void Refresh()
    {
        // Expects captainRecordData to be set already; a null record throws on the first label.
        CaptainRecordData data = activityController.captainRecordData;
        labGoldPrice.text = data.goldRecruitPrice.ToString();
        labDiamondPrice.text = data.diamondRecruitPrice.ToString();
        labDiamondPriceTen.text = data.diamondRecruitPrice_Ten.ToString();
        labGoldNum.text = data.goldRecruitNum.ToString();
    }

    //十连招募的结果
    public void ShowResult(List<CaptainPieceData> list)
    {
        resultObj.SetActive(true);
        string str = string.Empty;
        foreach (CaptainPieceData piece in list)
        {
            BackpackInfo info = ItemPool.GetBackPackInfo(piece.pieceID);
            // A piece id with no item entry is listed by its number instead of a name, one piece
            // per line.
            str += (info != null ? info.name : piece.pieceID.ToString()) + " x" + piece.pieceCount + "\n";
        }
        labResult.text = str;
    }

    public void OnCloseResult()
    {
        resultObj.SetActive(false);
    }

    public void OnRecruit()
    {
        // Each recruit button sends its own kind code: 0 here, 1 from OnGoldRecruit and 2 from
        // OnRecruitTen.
        ActivityAction.GetInstance().ApplyRecruitCaptain(0);
    }

    public void OnGoldRecruit()
    {
        ActivityAction.GetInstance().ApplyRecruitCaptain(1);
    }

    public void OnRecruitTen()
    {
        ActivityAction.GetInstance().ApplyRecruitCaptain(2);
    }

    public void OnRefreshRecord()
    {
        ActivityAction.GetInstance().ApplyRefreshCaptainRecord();
    }
}

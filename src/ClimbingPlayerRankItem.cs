/*
 * Row in the climbing ranking list. SetItemValue stores a ClimbingPlayerInfo, and Refresh draws
 * the name, level and avatar. Refresh then picks exploit columns or clear-stage columns from the
 * controller's checkRanking, and shows either a top-three sprite or the bold rank number.
 */
using UnityEngine;
using Data;
public class ClimbingPlayerRankItem : MonoBehaviour,IItemValue {

    public UILabel labNameLevel;
    public UILabel labClearStage;
    public UILabel labGotStar;
    public UILabel labExploit;
    public UILabel labTitle;
    public UISprite sprTop3;
    public UILabel labRanking;
    public UITexture icon;
    public GameObject exploitRank;
    public GameObject clearStageRank;

    ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }

    private ClimbingPlayerInfo climbingPlayerInfo;

    public void SetItemValue(object item)
    {
        climbingPlayerInfo = (ClimbingPlayerInfo)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return climbingPlayerInfo;
    }

    public void Refresh()
    {
        // A null info leaves every widget as it was.
        if (climbingPlayerInfo != null)
        {
            labNameLevel.text = climbingPlayerInfo.playerName + "    LV." + climbingPlayerInfo.playerLevel;
            icon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + climbingPlayerInfo.playerIconId) as Texture;
            
            // checkRanking 0 shows exploit and title. Any other value, such as the 1 set by the
            // camp panel's ranking button, shows cleared stages and stars.
            if (climbingController.checkRanking == 0)
            {
                NGUITools.SetActive(exploitRank, true);
                NGUITools.SetActive(clearStageRank, false);
				labExploit.text = climbingPlayerInfo.exploit.ToString();
				labTitle.text = climbingPlayerInfo.title.GetTip();
            }
            else
            {
                NGUITools.SetActive(clearStageRank, true);
                NGUITools.SetActive(exploitRank, false);
                labClearStage.text = climbingPlayerInfo.clearStageNum.ToString();
                // The player's own row takes its stars from the local current climbing data
                // instead of the ranking entry.
                if (climbingPlayerInfo.isSelfInfo)
                {
                    labGotStar.text = (climbingController.GetCurrentClimbingData()).gotStar.ToString();
                }
                else
                {
                    labGotStar.text = climbingPlayerInfo.gotStarNum.ToString();
                }
            }

            // Ranks 1 to 3 get a sprite and empty text. A rank of 0 or below also enters here and
            // falls to the default case, which hides the sprite and shows the number.
            if (climbingPlayerInfo.playerRanking <= 3)
            {
                labRanking.text = string.Empty;
                sprTop3.gameObject.SetActive(true);
                switch (climbingPlayerInfo.playerRanking)
                {
                    case 1:
                        sprTop3.spriteName = "jskh_05";
                        break;
                    case 2:
                        sprTop3.spriteName = "jskh_06";
                        break;
                    case 3:
                        sprTop3.spriteName = "jskh_07";
                        break;
                    default: 
                        sprTop3.gameObject.SetActive(false);
                        // The [b] prefix is NGUI bold markup placed before the rank number.
                        labRanking.text = "[b]"+climbingPlayerInfo.playerRanking;
                        break;
                }
            }
            else
            {
                sprTop3.gameObject.SetActive(false);
                // Ranks above 3 always hide the sprite and show the number in bold.
                labRanking.text = "[b]"+climbingPlayerInfo.playerRanking;
            }
        }
    }
}

/*
 * One lottery slot: shows its reward and count, a background chosen by position, a highlight when
 * selected and an overlay during the spin.
 */
using UnityEngine;

public class PurchaseLotteryDataItem : MonoBehaviour
{
    private PurchaseLotteryData purchaseLotteryData;

    public RewardItem rewardItem;

    public GameObject selectObj;

    public UISprite bgSprite;

    public UILabel countLabel;

    public Animation tAnimation;

    public GameObject fgObj;

    private byte pos;

    /// <summary>
    /// Backgrounds indexed by position; pos must be below 12 to index this table.
    /// </summary>
    static string[] bgName = new string[] {"1", "2", "3", "2", "3", "1", "2", "3", "2", "1", "2", "3" };

    public void SetItem(PurchaseLotteryData data)
    {
        if (data != null)
        {
            purchaseLotteryData = data;
            rewardItem.gameObject.SetActive(true);
            rewardItem.SetItemValue(data.rewardData);

            if (countLabel)
            {
                // Counts above 1 are formatted by Currency.ToChineseK; a single item shows no
                // count.
                if (data.rewardData.rewardCount > 1)
                {
                    countLabel.text = Currency.ToChineseK(data.rewardData.rewardCount);
                }
                else
                {
                    countLabel.text = string.Empty;
                }
            }
        }
        else
        {
            
            // A null data hides the reward but keeps the previous purchaseLotteryData reference.
            rewardItem.gameObject.SetActive(false);

            

            countLabel.text = string.Empty;
        }

        // e.g. pos 3 picks bgName[3], giving "xshd_czcj_k2".
        bgSprite.spriteName = "xshd_czcj_k" + bgName[pos];

        // The overlay is cleared on every SetItem.
        fgObj.SetActive(false);
    }

    public void Select(byte tPos)
    {
        if(pos == tPos )
        {
            selectObj.SetActive(true);
        }
        else
        {
            selectObj.SetActive(false);
        }
    }

    public void SetPos(byte tPos)
    {
        pos = tPos;
    }

    public byte GetPos()
    {
        return pos;
    }


    public void PlayAnimation()
    {
        tAnimation.Play();
    }

    public void Trun(byte tPos)
    {
        if(pos != tPos )
        {
            fgObj.SetActive(true);
        }
        else
        {
            fgObj.SetActive(false);
        }
    }
}

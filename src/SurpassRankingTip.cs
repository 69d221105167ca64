/*
 * Shows a ranking number and a surpassed-player number. The tip closes when its animation calls
 * AnimationFinish, or on a click while no animation plays.
 */
using UnityEngine;

public class SurpassRankingTip : MonoBehaviour
{
    public UINum rankingNum;
    public UINum surpassPlayerNum;

    public void SetContents(int rankingNum,int surpassPlayerNum)
    {
        this.rankingNum.num = rankingNum;
        this.surpassPlayerNum.num = surpassPlayerNum;
    }

    private void OnClick()
    {
        if (!GetComponent<Animation>().isPlaying)
        {
            this.AnimationFinish();
        }
    }

    public void AnimationFinish()
    {
        NGUITools.Destroy(this.gameObject);
    }
}

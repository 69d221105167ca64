/*
 * Shows one of a scene's reward boxes. SetItemValue picks which of the three objects to show from
 * the scene's star total and its BoxStateList entry, then creates or rebinds one
 * GoodsOrCurrencyItem per reward under the grid. OpenBox sends the claim through GuankaAction.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuankaBoxItem : MonoBehaviour
{
    //存放icon、奖励数值的prefab
    public UIGrid grid;
    public GameObject State;
    public GameObject Btn_Get;
    public GameObject Btn_NoGet;


    /// <summary>
    /// 0-based box position, set by SetItemValue; rewards are only looked up for positions 0 to 2.
    /// </summary>
    private int index = 0;
    GuankaController guankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }

    private  GuankaSceneInfo sceneInfo;

    /// <summary>
    /// Reward widgets created under the grid and kept for reuse across calls.
    /// </summary>
    private List<GoodsOrCurrencyItem> goodsList = new List<GoodsOrCurrencyItem>();

    public void Init()
    {

    }
    /// <summary>
    /// 根据当前场景的星星数量来控制该宝箱的状态
    /// </summary>
    public void SetItemValue(GuankaSceneInfo info, int t_index)
    {
        sceneInfo = info;
        index = t_index;
        // Each box needs six more stars than the one before it: box 0 needs 6, box 1 needs 12 and
        // box 2 needs 18.
        if (info.HasStarNum >= (t_index + 1) * 6 )
        {
            //可领取
            if (info.BoxStateList[t_index] == 1)
            {
                State.SetActive(false);
                Btn_NoGet.SetActive(false);
                Btn_Get.SetActive(true);
            }
            //已领取
            else
            {
                State.SetActive(true);
                Btn_NoGet.SetActive(false);
                Btn_Get.SetActive(false);
            }
        } 
        //不可领取
        else
        {
            State.SetActive(false);
            Btn_NoGet.SetActive(true);
            Btn_Get.SetActive(false);
        }

        //生成Icon和奖励数值
        SceneRewardInfo rewardInfo = GuankaPool.GetInstance().GetRewardInfo(sceneInfo.id);
        // An index outside 0 to 2 gives zero rewards.
        int rewardCount = index == 0 ? rewardInfo.firstReward.Count : index == 1 ? rewardInfo.secondReward.Count : index == 2 ? rewardInfo.thirdReward.Count : 0;
        // A change in count destroys every old widget so the list is rebuilt below. With the same
        // count, the else branch only rebinds the values.
        if (goodsList.Count != rewardCount)
        {
            foreach (GoodsOrCurrencyItem goods in goodsList)
            {
                NGUITools.Destroy(goods.gameObject);
            }
            goodsList.Clear();
        }
        if (goodsList.Count == 0)
        {
            switch (index)
            {
                case 0:
                    for (int j = 0; j < rewardInfo.firstReward.Count; j++)
                    {
                        GameObject item = NGUITools.AddChild(grid.gameObject, ResManager.LoadExist(Config.ComponentItemPath + Config.GoodsOrCurrencyItem) as GameObject);
                        GoodsOrCurrencyItem boxitem = item.GetComponent<GoodsOrCurrencyItem>();
                        goodsList.Add(boxitem);
                        boxitem.SetItemValue(rewardInfo.firstReward[j]);

                    }
                    break;
                case 1:
                    for (int j = 0; j < rewardInfo.secondReward.Count; j++)
                    {
                        GameObject item = NGUITools.AddChild(grid.gameObject, ResManager.LoadExist(Config.ComponentItemPath + Config.GoodsOrCurrencyItem) as GameObject);
                        GoodsOrCurrencyItem boxitem = item.GetComponent<GoodsOrCurrencyItem>();
                        goodsList.Add(boxitem);
                        boxitem.SetItemValue(rewardInfo.secondReward[j]);

                    }
                    break;
                case 2:
                    for (int j = 0; j < rewardInfo.thirdReward.Count; j++)
                    {
                        GameObject item = NGUITools.AddChild(grid.gameObject, ResManager.LoadExist(Config.ComponentItemPath + Config.GoodsOrCurrencyItem) as GameObject);
                        GoodsOrCurrencyItem boxitem = item.GetComponent<GoodsOrCurrencyItem>();
                        goodsList.Add(boxitem);
                        boxitem.SetItemValue(rewardInfo.thirdReward[j]);

                    }
                    break;
                default:
                    break;
            }

            // Reposition runs only after widgets are created; rebound widgets keep their layout.
            grid.Reposition();
        }
        else
        {
            switch (index)
            {
                case 0:
                    for (int j = 0; j < rewardInfo.firstReward.Count; j++)
                    {
                        goodsList[j].SetItemValue(rewardInfo.firstReward[j]);
                    }
                    break;
                case 1:
                    for (int j = 0; j < rewardInfo.secondReward.Count; j++)
                    {
                        goodsList[j].SetItemValue(rewardInfo.secondReward[j]);
                    }
                    break;
                case 2:
                    for (int j = 0; j < rewardInfo.thirdReward.Count; j++)
                    {
                        goodsList[j].SetItemValue(rewardInfo.thirdReward[j]);
                    }
                    break;
                default:
                    break;
            }
        }

    }

    public void OpenBox()
    {
        // Sends the position 1-based, matching the index - 1 in GuankaAction.OnApplyOpenBox.
        GuankaAction.GetInstance().ApplyOpenBox(sceneInfo,(byte) (index + 1));
    }


}

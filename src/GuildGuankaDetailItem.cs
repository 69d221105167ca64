/*
 * Shows the controller's current dungeon stage and its six reward cards. The card pool is created
 * on the first Refresh, and each card is given its index. After that the cards are shown face-up
 * with rewards, shown closed, or hidden, depending on the stage state and hp. OpenCardAni flips
 * the cards one at a time while isPlayAnimation is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 军团副本当前关卡详情与宝箱翻牌
/// </summary>
public class GuildGuankaDetailItem : MonoBehaviour
{
    public UILabel label_name;
    public UILabel label_hp;
    public UILabel label_state;
    public UIGrid cardGrid;
    public bool isPlayAnimation;
    UIItemListPool cardPool;

    GuildGuankaController guildGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
    }

    public void Refresh()
    {
        GuildGuankaData data = guildGuankaController.curGuankaData;
        // Built once, on the first Refresh, so indices 0 to 5 stay tied to the same card objects.
        if (cardPool == null)
        {
            cardPool = new UIItemListPool();
            cardPool.Init("CardItem", 6, cardGrid.gameObject);
            List<GameObject> cards = cardPool.GetItemList();
            for (int i = 0; i < cards.Count; i++)
            {
                cards[i].GetComponent<CardItem>().index = i;
            }
        }
        label_name.text = data.id.ToString();
        label_hp.text = data.hp + "%";
        label_state.text = data.State.ToString();
        //通关后才可翻牌，领奖后显示全部奖励
        if (data.State == 2 && guildGuankaController.RewardList[5].rewardCount > 0)
        {
            cardPool.Refresh(guildGuankaController.RewardList, "SetItemValue");
        }
        else if (data.State == 1 && data.hp <= 0)
        {
            foreach (GameObject card in cardPool.Refresh(6))
            {
                card.GetComponent<CardItem>().Closed();
            }
        }
        else
        {
            cardPool.HideAllItem();
        }
    }

    public IEnumerator OpenCardAni()
    {
        isPlayAnimation = true;
        foreach (GameObject card in cardPool.GetItemList())
        {
            card.GetComponent<CardItem>().Open();
            // Waits 0.2 s between cards, so six cards take about 1.2 s.
            yield return new WaitForSeconds(0.2f);
        }
        isPlayAnimation = false;
    }
}

/*
 * Fills the boss-kill reward tip with one CurrencyOrItemLabel per entry of the world boss
 * controller's KillBossRewardList. It then shows either the guild reward block or the no-guild
 * block.
 */
using UnityEngine;

public class TipsKillBossItem : MonoBehaviour
{
    public UIGrid grid;
    public UILabel label_exp;
    public UILabel label_gold;
    public GameObject haveGuild;
    public GameObject NoGuild;





    private WorldBossController worldBossContrller
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController; }
    }



    private GuildController guideController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }



    public void SetItem()
    {
        for (int i = 0; i < worldBossContrller.KillBossRewardList.Count; i++)
        {
            // Earlier children are not removed, so each call adds another full set of labels.
            GameObject item = NGUITools.AddChild(grid.gameObject, ResManager.LoadExist (Config.ComponentItemPath + Config.CurrencyOrItemLabel) as GameObject);
            CurrencyOrItemLabel or = item.GetComponent<CurrencyOrItemLabel>();
            or.SetItem(worldBossContrller.KillBossRewardList[i]);

        }
		grid.Reposition ();
        // Guild gold and experience amounts, formatted by Currency.ToChineseK, are shown only when
        // the player belongs to a guild.
        if (guideController.MyGuild == null)
        {
            haveGuild.SetActive(false);
            NoGuild.SetActive(true);
        }
        else
        {
            haveGuild.SetActive(true);
            NoGuild.SetActive(false);
            label_gold.text = Currency.ToChineseK(worldBossContrller.GuildGoldNum);
            label_exp.text = Currency.ToChineseK(worldBossContrller.GuildRewardNum);
        }

    }

    public void OnDestroy()
    {
        // Destroys the object holding this component when Unity calls OnDestroy.
        Destroy(this.gameObject);
    }

}

/*
 * Row in a guild's member list showing name, position, gold, wins, and the member's share of
 * curGuild's total wins.
 */
using UnityEngine;

public class ChampionGameGuildPlayerItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel postLabel;
    public UILabel winCountLabel;
    public UILabel percentLabel;
    public UILabel goldlabel;


    private ChampionGamePlayer player;

    public void SetItem(ChampionGamePlayer tPlayer)
    {
        player = tPlayer;
        nameLabel.text = player.name;
        postLabel.text = player.GetPosName();
        int guildWinCount = championGameController.curGuild.winCount;
        if (guildWinCount > 0)
        {
            // The share is a truncated whole percent: 3 of 8 wins gives 37.5, shown as 37%. Zero
            // guild wins show 0% so there is no division by zero.
            percentLabel.text = (int)(player.winCount * 1.0f / guildWinCount * 1.0f * 100f) + "%";
        }
        else
        {
            percentLabel.text = "0%";
        }
        goldlabel.text = player.gold.ToString();
        winCountLabel.text = player.winCount.ToString();
    }


    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }


    }
}

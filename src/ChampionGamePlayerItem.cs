/*
 * Row in the player ranking that shows rank, name and win count, colored by rank; its ViewGuild
 * handler opens that player's fight records.
 */
using UnityEngine;

public class ChampionGamePlayerItem : MonoBehaviour
{
    private ChampionGamePlayer player;

    public UILabel rankLabel;
    public UILabel nameLabel;
    public UILabel winCountLabel;

    /// <summary>
    /// NGUI color tags: ranks 1 to 3 take the first three entries and every other rank takes the
    /// fourth; [-] ends the color.
    /// </summary>
    private static string[] colorList = new string[] { "[ffff00]", "[f600ff]", "[00a2ff]", "[ffffff]" };
    public void SetItem(ChampionGamePlayer tPlayer)
    {
        player = tPlayer;
        string str = colorList[3];
        switch (player.rank)
        {
            case 1:
                str = colorList[0];
                break;
            case 2:
                str = colorList[1];
                break;
            case 3:
                str = colorList[2];
                break;
        }

        rankLabel.text = str + player.rank.ToString() + "[-]";
        nameLabel.text = str + player.name + "[-]";
        winCountLabel.text = str + player.winCount.ToString() + "[-]";
    }
    public void ViewGuild()
    {
        // Uses the player from the last SetItem; the controller sets curPlayer and requests record
        // page 1.
        championGameController.ShowPlayerFightRecord(player);
    }


    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }
}

/*
 * Row in the guild ranking that shows rank, name and win count, colored by rank, and opens that
 * guild's member panel when clicked.
 */
using UnityEngine;

public class ChampionGameGuildItem : MonoBehaviour
{
    private ChampionGameGuild guild;

    public UILabel rankLabel;
    public UILabel nameLabel;
    public UILabel winCountLabel;

    /// <summary>
    /// NGUI color tags: ranks 1 to 3 take the first three entries and every other rank takes the
    /// fourth; [-] ends the color.
    /// </summary>
    private static string[] colorList = new string[] { "[ffff00]", "[f600ff]", "[00a2ff]", "[ffffff]" };
    public void SetItem(ChampionGameGuild tGuild)
    {
        guild = tGuild;
        string str = colorList[3];
        switch (guild.rank)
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

        rankLabel.text = str + guild.rank.ToString() + "[-]";
        nameLabel.text = str + guild.name + "[-]";
        winCountLabel.text = str + guild.winCount.ToString() + "[-]";
    }
    public void ViewGuild()
    {
        // Uses the guild from the last SetItem, so SetItem must run first.
        championGameController.ShowGuild(guild);
    }


    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }


    }
}

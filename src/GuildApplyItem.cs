/*
 * UI row for one pending join application. SetItemValue shows a GuildPlayer's level, combat and
 * name, or hides the row for null. Accept and Refuse send the applicant's Code with 1 or 0. Refuse
 * also removes the entry locally and redraws, while Accept leaves the list to be fetched again
 * after reply 3734.
 */
using UnityEngine;


public class GuildApplyItem : MonoBehaviour,IItemValue
{
    private GuildController guildController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        }
    }
    public GuildPlayer player;
    

    public UILabel label_lv;
    public UILabel label_name;
    public UILabel label_combat;


    public void SetItemValue(object item)
    {
        if (item != null)
        {
            this.gameObject.SetActive(true);
            player = item as GuildPlayer;

            label_lv.text = player.Level.ToString();
            label_combat.text = player.Combat.ToString();
            label_name.text = player.Name;
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public object GetItemValue()
    {
        return player;
    }


    public void Accept()
    {
        GuildAction.GetInstance().ApplyInviteResult(player.Code, 1);
    }

    public void Refuse()
    {
        GuildAction.GetInstance().ApplyInviteResult(player.Code, 0);
        guildController.ApplyList.Remove(player);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}

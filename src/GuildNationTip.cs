/*
 * Confirmation popup for changing the guild's nation. Show must run first to set the chosen
 * nation. OnSure sends the change only when the player is president; otherwise it shows a tip.
 * Either way the popup then destroys itself.
 */
using UnityEngine;

/// <summary>
/// 确认更改公会国家
/// </summary>
public class GuildNationTip : MonoBehaviour
{
    public UIIcon icon;
    public UILabel nameLabel;
    NationInfo info;

    GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public void Show(NationInfo tInfo)
    {
        info = tInfo;
        icon.SetIcon<NationInfo>(info);
        nameLabel.text = info.name;
    }

    public void OnSure()
    {
        if (guildController.MyPosition == GuildPosition.President)
        {
            NationAction.GetInstance().SetGuildNation(guildController.MyGuild.id, info.id);
        }
        else
        {
            TipManager.GetInstance().ShowTip(1624);
        }
        OnClose();
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}

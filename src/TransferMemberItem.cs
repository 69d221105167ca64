/*
 * Shows one member row in the president transfer list. A click stores that member as
 * `guildController.selectTransferPlayer` and calls `MainPageGroup.SelectTransfer` to move the
 * selection marker. That call needs `MainPageGroup.Init` to have run first. The marker is shown
 * when the row's player is, by reference, the stored selection.
 */
using UnityEngine;

/// <summary>
/// 转移会员
/// </summary>
public class TransferMemberItem : MonoBehaviour,IItemValue
{
    private GuildPlayer player;
    public UILabel label_name;
    public UILabel label_pos;
    public GameObject Select;

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public void SetItemValue(object item)
    {
        player = (GuildPlayer)item;
        label_name.text = player.Name;
        label_pos.text = player.GetPosName();

        if (guildController.selectTransferPlayer == player)
        {
            Select.SetActive(true);
        }
        else
        {
            Select.SetActive(false);
        }
    }

    public object GetItemValue()
    {
        return player;
    }

    public void OnClick()
    {
        guildController.selectTransferPlayer = player;
        MainPageGroup.GetInstance().SelectTransfer();
    }
}

/*
 * One entry in the icon chooser. SetItem loads its image from PlayerIconPath plus icon and the id.
 * Select records the choice on ChangePlayerIcon, sends it to the server at once and refreshes the
 * highlight.
 */
using UnityEngine;
using Util;
public class PlayerIconItem : MonoBehaviour
{
    public int index;
    public UIIcon icon;
    public GameObject selectObj;
    private ChangePlayerIcon changePlayerIcon;
    public void SetItem(IconData icondata, ChangePlayerIcon tChangePlayerIcon)
    {
        index = icondata.id;
        icon.SetIcon(Config.PlayerIconPath +"icon"+ icondata.id);
        changePlayerIcon = tChangePlayerIcon;
    }

    public void Select()
    {
        // The highlight moves before the server replies; the player's own icon changes only in
        // OnApplySavePlayerIcon.
        changePlayerIcon.curSelectIcon = index;
        PlayerAction.GetInstance().ApplySavePlayerIcon((byte)changePlayerIcon.curSelectIcon);
        changePlayerIcon.Refresh();
    }

    public void ShowSelectObj()
    {
        NGUITools.SetActive(selectObj, true);
    }

    public void HideSelectObj()
    {
        NGUITools.SetActive(selectObj, false);
    }
}

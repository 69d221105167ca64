/*
 * Lists the available player icons in a pooled NGUI grid and highlights the one whose id matches
 * curSelectIcon. Init must run before Refresh so the pool has its prefab and parent; Show only
 * copies the player's current icon id and draws nothing until Refresh is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangePlayerIcon : MonoBehaviour
{

    public int curSelectIcon;
    private UIItemListPool iconList = new UIItemListPool();

    public UIGrid grid;
    public void Init()
    {

        iconList.Init(Config.PlayerIconItem, 4, grid.gameObject);
    }
    public void Show()
    {   
        curSelectIcon = GameManager.GetInstance().GetPlayer().iconId;
       
    }
    public void Refresh()
    {
        List<IconData> datas = PlayerPool.GetPlayerIcon();
        List<GameObject> Objs= iconList.Refresh(PlayerPool.GetPlayerIcon().Count);
        for (int i = 0; i < PlayerPool.GetPlayerIcon().Count; i++)
        {
            // Each item gets this component so it can report a selection back; entries matching
            // the selected id show their marker and all others hide it.
            Objs[i].GetComponent<PlayerIconItem>().SetItem(datas[i], this);
            if (datas[i].id == curSelectIcon)
            {
                Objs[i].GetComponent<PlayerIconItem>().ShowSelectObj();
            }
            else
            {
                Objs[i].GetComponent<PlayerIconItem>().HideSelectObj();
            }
           
         
        }
        grid.Reposition();
    }
}

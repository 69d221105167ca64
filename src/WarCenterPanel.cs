/*
 * Shows the war-center entries in a horizontally scrolled grid. The scroll state is the panel's
 * local position plus the UIPanel clip offset, kept in two static fields so it carries over
 * between panel instances. MackPos saves the state when leaving, and Show restores it.
 * SetPosByIndex and SetPosByType compute the state from the grid cell width. Show also asks the
 * server for champion-game, world-boss and cross-server-war data and registers this panel as the
 * static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WarCenterPanel : BasePanel
{
    public List<WarCenterItem> Item_list;
    public GameObject grid;
    public GameObject panelObj;

    private bool IsPlayAni = false;

    /// <summary>
    /// These defaults match the unscrolled layout that PlayAni resets to.
    /// </summary>
    static Vector3 curPanelPos = new Vector3(0,-6,0);
    static Vector3 curClipOffsetPos = new Vector3(-320,0,0);

    private static WarCenterPanel instance;
    public static WarCenterPanel GetInstance()
    {
        return instance;
    }


    public int index;

    /// <summary>
    /// Hides every item, then shows them one every 0.15 s, playing each one's Animation. The sound
    /// plays only on the first run, since isFrist is static.
    /// </summary>
    private IEnumerator PlayAni()
    {
        panelObj.transform.localPosition = new Vector3(0, -6, 0);
        panelObj.GetComponent<UIPanel>().clipOffset = new Vector3(-320, 0, 0);
        for (int i = 0; i < Item_list.Count; i++)
        {
            Item_list[i].gameObject.SetActive(false);
        }
        bool isPlayMusic = false;
        if (isFrist)
        {
            isFrist = false;
            isPlayMusic = true;
        }

        for (int i = 0; i < Item_list.Count; i++)
        {
            yield return new WaitForSeconds(0.15f);
            Item_list[i].gameObject.SetActive(true);
            Item_list[i].gameObject.GetComponent<Animation>().Play();
            if (isPlayMusic)
            {
                MusicManager.instance.Play(AudioConfig.UI_SelletWarCenter);
            }
        }
    }
    public void MackPos()
    {
        curPanelPos = panelObj.transform.localPosition;
        curClipOffsetPos= panelObj.GetComponent<UIPanel>().clipOffset;
        // The SpringPanel is disabled so it does not pull the panel away from the stored position.
        if (panelObj.GetComponent<SpringPanel>())
        {
            panelObj.GetComponent<SpringPanel>().enabled = false;
        }
    }
    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        panelObj.transform.localPosition = curPanelPos;
        panelObj.GetComponent<UIPanel>().clipOffset = curClipOffsetPos;
        ChampionGameAction.GetInstance().ApplyChampionGameInfo();
        WorldBossAction.GetInstance().ApplyInfo();
        // GetInstance returns null until the first Show.
        instance = this;
        if (panelObj.GetComponent<SpringPanel>())
        {
            panelObj.GetComponent<SpringPanel>().enabled = false;
        }
        CrossServerWarAction.GetInstance().ApplyCrossServerWarData();
        
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        for (int i = 0; i < Item_list.Count; i++)
        {
            Item_list[i].Refresh();
        }
    }
    public WarCenterType NowType = WarCenterType.Arena;
    static bool isFrist = true;
    public void OnClick()
    {
        OnReturnBack();
    }
    public void OnReturnBack()
    {
        MackPos();
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel);
    }

    public override void ReturnBack()
    {
        MackPos();
        base.ReturnBack();
    }

    /// <summary>
    /// Position and clip offset move by the same amount in opposite directions, so the clip follows
    /// the content. Example: cellWidth 200 and index 3 give realIndex 2, position (-400,-6,0) and
    /// offset (80,0,0). SetPosByType passes a zero-based index, so items 0 and 1 both scroll to 0.
    /// </summary>
    public void SetPosByIndex(int index)
    {
      int realIndex = index - 1;
      if (realIndex < 0) realIndex = 0;
      curPanelPos = new Vector3(-(grid.GetComponent<UIGrid>().cellWidth * realIndex), -6, 0);
      curClipOffsetPos = new Vector3(-320+(grid.GetComponent<UIGrid>().cellWidth * realIndex), 0, 0);

      panelObj.transform.localPosition = curPanelPos;
      panelObj.GetComponent<UIPanel>().clipOffset = curClipOffsetPos;
    }

    /// <summary>
    /// Returns 0 when no item has the type, which is the same as the first item.
    /// </summary>
    public int GetIndex(WarCenterType type)
    {
        for (int i = 0; i < Item_list.Count; i++)
        {
            if (Item_list[i].CenterType == type)
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Falls back to index 0 when no item has the type.
    /// </summary>
    public void SetPosByType(WarCenterType type)
    {
        for (int i = 0; i < Item_list.Count; i++)
        {
            if (Item_list[i].CenterType == type)
            {
                SetPosByIndex(i);
                return;
            }
        }
        SetPosByIndex(0);
    }
}

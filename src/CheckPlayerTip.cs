/*
 * Shows another player's ships and medal names, and on request the captain icon and sailors of one
 * ship. SetValue fills a pooled ship grid, giving each item its list position as its index, and
 * joins the medal names into one label. CheckCapAndSailor fills a second pooled grid with sailors.
 * Both pools are created on first use. curShip is read here but not set, and it supplies the name
 * shown under the captain icon.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 查看玩家：战舰、勋章，点击战舰看舰长与水手
/// </summary>
public class CheckPlayerTip : MonoBehaviour
{
    public UIGrid shipGrid;
    public UIGrid sailorGrid;
    public UILabel labMedal;
    public UIIcon captainIcon;
    public UILabel labCaptain;
    //当前点击的战舰
    public ShipItemForCheckPlayer curShip;
    UIItemListPool shipPool;
    UIItemListPool sailorPool;
    static CheckPlayerTip instance;

    public static CheckPlayerTip GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void SetValue(List<AbsWarship> list, List<MedalInfo> medalInfoList)
    {
        if (shipPool == null)
        {
            shipPool = new UIItemListPool();
            shipPool.Init("ShipItemForCheckPlayer", 0, shipGrid.gameObject);
        }
        List<GameObject> items = shipPool.Refresh(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            // There is no null check on the component here, so every pooled item must carry
            // ShipItemForCheckPlayer.
            items[i].GetComponent<ShipItemForCheckPlayer>().SetValue(list[i], i);
        }
        List<string> names = new List<string>();
        foreach (MedalInfo info in medalInfoList)
        {
            names.Add(info.name);
        }
        // Medal names are separated by single spaces, and an empty list gives an empty label.
        labMedal.text = string.Join(" ", names.ToArray());
    }

    public void CheckCapAndSailor(Officer captain, List<SailorData> list)
    {
        captainIcon.SetIcon<Officer>(captain);
        // The label is empty when no ship item is held in curShip or when that item returns no
        // ship.
        labCaptain.text = curShip != null && curShip.GetShip() != null ? curShip.GetShip().shipName : string.Empty;
        if (sailorPool == null)
        {
            sailorPool = new UIItemListPool();
            sailorPool.Init("SailorItemForCheckPlayer", 0, sailorGrid.gameObject);
        }
        List<GameObject> items = sailorPool.Refresh(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            items[i].GetComponent<SailorItemForCheckPlayer>().SetValue(list[i]);
        }
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}

/*
 * Shows the player's resource totals in labels, filling them in Start and again in Refresh, and
 * maps a mine building to the label of the resource it produces.
 */
using UnityEngine;
/// <summary>
/// 显示(钢铁，原油,金币,彩钢材料等等)
/// </summary>
public class TitlePanle :BasePanel {
    public UILabel IronNum;
    public UILabel OilNum;
    public UILabel GoldNum;
    public UILabel ColorNum;
    public UILabel PartNum;
    public UILabel DiamondNum;

    Player player
    {
        get { return GameManager.GetInstance().GetPlayer(); }
    }

    void Start()
    {
        // Every resource except diamonds is formatted with ToChineseK; diamonds show the raw
        // number.
        OilNum.text = player.ToChineseK(player.Oil);
        IronNum.text = player.ToChineseK(player.Iron);
        GoldNum.text = player.ToChineseK(player.gold);
        ColorNum.text = player.ToChineseK(player.ColorMetal);
        PartNum.text = player.ToChineseK(player.PartsSpare);
        DiamondNum.text = player.Diamond.ToString();
        
        this.Refresh();
    }

    /// <summary>
    /// Plays the default clip each time the panel is enabled, when an Animation component exists.
    /// </summary>
    void OnEnable()
    {
        if (this.GetComponent<Animation>())
        {
            GetComponent<Animation>().Play();
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        OilNum.text = player.ToChineseK(player.Oil);
        IronNum.text = player.ToChineseK(player.Iron);
        GoldNum.text = player.ToChineseK(player.gold);
        ColorNum.text = player.ToChineseK(player.ColorMetal);
        PartNum.text = player.ToChineseK(player.PartsSpare);
        DiamondNum.text = player.Diamond.ToString();
    }


    private void ReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }


    /// <summary>
    /// Returns the label transform for the resource a mine produces, such as the oil label for an
    /// oil mine. Other building types log an error and return null, so callers must check the
    /// result.
    /// </summary>
    public Transform GetTrans(BuildView view)
    {
        switch (view.GetBuilding().getBuildingType())
        {
            case BuildingType.OILMINE:
                return OilNum.transform;
            case BuildingType.GOLDMINE:
                return GoldNum.transform;
            case BuildingType.COLORMETALMINE:
                return ColorNum.transform;
            case BuildingType.PRECISIONPARTMINE:
                return PartNum.transform;
            case BuildingType.STEELMINE:
                return IronNum.transform;
            default:
                Debug.LogError("can't find this mine");
                return null;
        }
    }

}

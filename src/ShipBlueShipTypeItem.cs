/*
 * A page point for one blueprint level; clicking it makes the blueprint panel show that level.
 */
using UnityEngine;
/// <summary>
/// 所有等级图鉴
/// </summary>
public class ShipBlueShipTypeItem :MonoBehaviour {

    public UIToggle toggle;
    public UILabel indexLabel;
    public GameObject starObj;

    private int  index;

    public void SetItem( int tIndex,bool isSelect)
    {
        index = tIndex;
        
        // Indices 0 to 5 show their number with a star; higher indices show configured text and no
        // star.
        if ( index < 6 )
        {
            indexLabel.text = index.ToString();
            starObj.SetActive(true);
        }
        else
        {
            indexLabel.text = Config.ConfigString[2712];
            starObj.SetActive(false);
        }
        
        toggle.value = isSelect;
    }

    public void SelectType()
    {
        var panel = (ShipBluePrintsPanel)PanelManager.GetInstance().GetPanel(Config.ShipBluePrints);
        panel.SelectShipType(index);
    }
}

/*
 * Displays one warship entry in a list cell. The list pool hands a WarshipInfo to SetItemValue,
 * which stores it and calls Refresh to fill the name, country sprite, icon, star row and, if a
 * border sprite is assigned, a border chosen by level. GetItemValue returns the stored object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactoryShipItem : MonoBehaviour,IItemValue {
    public UILabel labName;
    public UISprite spriteCountry;
    public UIIcon shipIcon;
    public List<GameObject> starList;
    public UISprite spriteBorder;

    private WarshipInfo  warshipInfo;
    public void SetItemValue(object item)
    {
        warshipInfo = (WarshipInfo)item;
       

        Refresh();
    }
    public object GetItemValue()
    {
        return warshipInfo;
    }
    public void Refresh()
    {
        if (warshipInfo != null)
        {
            labName.text = warshipInfo.chineseName;
            spriteCountry.spriteName = warshipInfo.GetCountrySpriteName();
            shipIcon.SetIcon<WarshipInfo>(warshipInfo);
            for (int a = 0; a < starList.Count; a++)
            {
                // Lights the first lv stars. For example, lv 2 with five star objects shows
                // indexes 0 and 1 and hides 2 to 4.
                if (a < warshipInfo.lv)
                {
                    starList[a].SetActive(true);
                }
                else
                {
                    starList[a].SetActive(false);
                }
            }
            if (spriteBorder != null)
            {
                spriteBorder.spriteName = Config.GetShipBorderName(warshipInfo.lv, false);
            }
        }
    }
}

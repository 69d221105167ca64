/*
 * Holds one GuankaMapInfo for a list cell and tints the background white when the map is open, or
 * gray when its State is CLOSE.
 */
using UnityEngine;

public class GuankaLevelItem : MonoBehaviour, IItemValue
{
    public GuankaMapInfo MapInfo;
    public UISprite bg;

        public void SetItemValue(object item)
    {
            MapInfo = (GuankaMapInfo)item;

            if (MapInfo.State != GuankaState.CLOSE)
            {
                bg.color = Color.white;
            }
            else
            {
                bg.color = Color.gray;
            }
    }

    public object GetItemValue()
    {
        return MapInfo;
    }
}

/*
 * Tints its sprite with curColor when marked current and with color otherwise.
 */
using UnityEngine;

public class PagePoint : MonoBehaviour {

    public Color color;
    public Color curColor;
    public UISprite sprite;
    public void SetPoint(bool isCur)
    {
        if(isCur)
        {
            sprite.color = curColor;
        }
        else
        {
            sprite.color = color;
        }
    }
}

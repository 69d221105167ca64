/*
 * Switches pageSprite between two fixed sprite names to mark whether this page indicator stands
 * for the current page.
 */
using UnityEngine;

public class PagePointItem : MonoBehaviour
{
    private const string CURRENT_PAGE = "huodong28";
    private const string OTHER_PAGE = "huodong29";
    public UISprite pageSprite;

    public void SetPage(bool isCurrentPage)
    {
        if (isCurrentPage)
        {
            pageSprite.spriteName = CURRENT_PAGE;
        }
        else
        {
            pageSprite.spriteName = OTHER_PAGE;
        }
    }

}

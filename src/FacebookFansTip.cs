/*
 * Two-button prompt. Accepting stores a per-player flag in PlayerPrefs, sends a shop-comment
 * request, opens the fans page and closes the prompt. Cancelling only closes it.
 */
using UnityEngine;

public class FacebookFansTip : MonoBehaviour {

    string url = string.Empty;

    /// <summary>
    /// yes button
    /// </summary>
    public void clickyes()
    {
        // The key appends the player id, so each player on the device gets a separate flag.
        PlayerPrefs.SetInt("FacebookFansTip" + GameManager.GetInstance().GetPlayer().id, 1);

        SystemOptionAction.GetInstance().ApplyShopComment(2);
        BravoVel.GetInstance().GotoFans();
        NGUITools.Destroy(this.gameObject);
    }


    /// <summary>
    /// cancel button
    /// </summary>
    public void clickcancel()
    {
        NGUITools.Destroy(this.gameObject);
    }

    public void SetUrl(string tUrl)
    {
        url = tUrl;
    }
}

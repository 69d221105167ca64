/*
 * Prompts the player to comment. On yes it reports the choice through ApplyShopComment(1), opens
 * the url given to SetUrl if it is not empty, and then destroys itself. Cancel only destroys it.
 */
using UnityEngine;

/// <summary>
/// 邀请玩家去商店评价的提示框
/// </summary>
public class CommentTip : MonoBehaviour {

    string url = string.Empty;

    public void SetUrl(string tUrl)
    {
        url = tUrl;
    }

    /// <summary>
    /// 去评价：记下已评价并打开商店页
    /// </summary>
    public void clickyes()
    {
        SystemOptionAction.GetInstance().ApplyShopComment(1);
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
        NGUITools.Destroy(this.gameObject);
    }

    public void clickcancel()
    {
        NGUITools.Destroy(this.gameObject);
    }
}

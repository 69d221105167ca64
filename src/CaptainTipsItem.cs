/*
 * Show runs as a coroutine: it activates the object, fills name, text and portrait, waits showTime
 * seconds, then deactivates it. Only iterating it, as StartCoroutine does, runs any of this.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 战斗中船长放技能的提示：头像、船长名与技能名，显示一段时间后隐藏
/// </summary>
public class CaptainTipsItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labText;
    public CaptainIcon captainIcon;
    public float showTime = 1.5f;

    public IEnumerator Show(Officer captain, string text)
    {
        gameObject.SetActive(true);
        labName.text = captain.officerInfo.name;
        labText.text = text;
        captainIcon.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv);
        yield return new WaitForSeconds(showTime);
        gameObject.SetActive(false);
    }
}

/*
 * Connection-loss prompt with exit and retry buttons. SetState stores an account id and a message
 * for the retry. Reconnection clears the static isShow flag and removes the tip. It then re-runs
 * the version check when the id is 0, or requests an examine sign for that account.
 */
using UnityEngine;

/// <summary>
/// 退出游戏提示
/// </summary>
public class NoReconnectionTip : MonoBehaviour {

    uint accountId;
    string mess;

    public static bool isShow = false;

    public void SetState(uint accountId = 0, string mess = "")
    {
        this.accountId = accountId;
        this.mess = mess;
    }
    public void ExitGame()
    {
        AccountControl.GetInstance().Exit();
    }

    public void Reconnection()
    {
        isShow = false;
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.Destroy(this.gameObject);

        // An id of 0, the SetState default, selects the version check path.
        if(accountId==0)
            GameManager.GetInstance().StartCoroutine(ResManager.GetInstance().JudgeVersion());    //请求版本号
        else
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().GetExamineSign(accountId, mess));
    }
}

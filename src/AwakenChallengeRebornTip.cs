/*
 * A popup shown after an awaken-challenge defeat. Giving up asks the AwakenChallenge handler to
 * show the fight result and then destroys the popup.
 */
using UnityEngine;

/// <summary>
/// 觉醒挑战战败时的提示 (Config.AwakenChallengeRebornTip)：放弃则结算
/// </summary>
public class AwakenChallengeRebornTip : MonoBehaviour
{
    public void OnGiveUp()
    {
        WarShipAwakenChallengeController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AwakenChallenge) as WarShipAwakenChallengeController;
        controller.OnShowAwakenChallengeFightResult();
        Destroy(gameObject);
    }
}

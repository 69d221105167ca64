/*
 * List item for one enemy in the current climbing stage. SetItemValue stores a ClimbingEnemyData,
 * and Refresh shows the ship-limit matchup, drop item, enemy avatar and country. Refresh also
 * chooses between the jump button and the SaoDang object by VIP level or player level. OnFight and
 * JumpFight send the fight through the controller or ClimbingAction. They exit early for an ended
 * climb, for a missing champion on the first stage, or when no own ships are left.
 */
using UnityEngine;
using Data;

public class ClimbingEnemyItem : MonoBehaviour, IItemValue {

    public UILabel labVs;
    public UIIcon dropItemIcon;
    public GameObject dropObj;
    public UITexture enemyIcon;
    public UITexture countryIcon;
    public GameObject tipObj;
	public UISprite Btn_Jump;
	//跳过挑战按钮
	public GameObject  BtnJump;


	public GameObject SaoDang;//扫荡
	
    ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }
	
	private Player player
	{
		get{
			return GameManager.GetInstance().GetPlayer();
		}
	}

    private ClimbingEnemyData climbingEnemyData;

    public void SetItemValue(object item)
    {
        // The value must be a ClimbingEnemyData. Refresh then reads its fields directly, so null
        // is not handled.
        climbingEnemyData = (ClimbingEnemyData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return climbingEnemyData;
    }

    public void Refresh()
    {
		if(AccountControl.isExamineMode) {
			labVs.text = climbingEnemyData.selfShipLimit + Config.ConfigString[11055]+ climbingEnemyData.enemyShipLimit;
		}
		else {
			labVs.text = climbingEnemyData.selfShipLimit + Config.ConfigString[11055] + climbingEnemyData.enemyShipLimit;
		}

        BackpackInfo info = ItemPool.GetBackPackInfo(climbingEnemyData.dropItemId);
        // The drop block is shown only when the item pool knows dropItemId.
        if (info != null)
        {
            dropObj.SetActive(true);
            dropItemIcon.SetIcon(info);
        }
        else
        {
            dropObj.SetActive(false);
        }

        enemyIcon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + climbingEnemyData.enemyInfo.avatarId) as Texture;
        countryIcon.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + climbingEnemyData.enemyInfo.countryId) as Texture;

		// Either VIP 4 or level 50 is enough on its own, so VIP 2 at level 55 qualifies.
		// Qualifying players see the jump button only when CanJumpFight is non-zero, and SaoDang
		// stays hidden for them. Other players see SaoDang and never the jump button.
		if(player.vipLevel >= 4 || player.level >= 50)
		{
			BtnJump.SetActive(true);
			SaoDang.gameObject.SetActive(false);
			if(climbingEnemyData.CanJumpFight == 0)
			{
				Btn_Jump.color = Config.GetColorOfGray();
				BtnJump.SetActive(false);
			}
			else
			{
				Btn_Jump.color = Color.white;
				BtnJump.SetActive(true);
			}
		}
		else
		{
			BtnJump.SetActive(false);
			SaoDang.gameObject.SetActive(true);
		}
    }

    public void OnFight()
    {
        if (climbingController.GetCurrentClimbingData().IsClimbingEnd)
        {
            TipManager.GetInstance().ShowTip(32004);
            return;
        }
        // On the first stage, if the named champion is another player and no champion ship is set,
        // the fight group is parked in tmpFightGroup and the confirm tip opens.
        // ClimbingHomePanel.OnConfirm later fights with that stored group.
        if (climbingController.GetCurrentClimbingData().clearStageNum == 0 && !climbingController.GetCurrentClimbingData().championName.Equals(GameManager.GetInstance().GetPlayer().name) && climbingController.championShipId == 0)
        {
              climbingController.tmpFightGroup = climbingEnemyData.enemyInfo.fightGroup;
              tipObj.SetActive(true);
              return;
        }

        // With no own climbing ships left, tip 31003 is shown and no fight is requested.
        if (climbingController.GetSelfClimbingShipList().Count == 0)
        {
            //战舰已损毁
            TipManager.GetInstance().ShowTip(31003);
            return;
        }
        climbingController.ApplyFight(climbingEnemyData.enemyInfo.fightGroup);
    }

	public void JumpFight()
	{
		if (climbingController.GetCurrentClimbingData().IsClimbingEnd)
		{
			TipManager.GetInstance().ShowTip(32004);
			return;
		}
		// The request is sent only when CanJumpFight equals 1, using the tower chosen earlier in
		// checkTower.
		if(climbingEnemyData.CanJumpFight == 1)
		{
			ClimbingAction.GetInstance().ApplyJumpFight(climbingController.checkTower,climbingEnemyData.enemyInfo.fightGroup);
		}
	}
}

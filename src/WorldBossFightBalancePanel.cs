/*
 * Shows the result of a world boss fight: the damage dealt, the player's rank and six currency
 * rewards, all read from WorldBossController. Refresh fills the labels through SetResult. Exit and
 * the back action both leave through BattleController.ChangeScene.
 */
using UnityEngine;

public class WorldBossFightBalancePanel : BasePanel
{
	public UILabel damage;

	public UILabel label_Gold;

	public UILabel label_Oil;

	public UILabel label_Color;

	public UILabel label_Iron;

	public UILabel label_Part;

	public UILabel label_Rank;

	public UILabel label_Sw;

	public UITexture WinTex;

	private WorldBossController worldBossController => GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;

	private BattleController battleController => GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;

	/// <summary>
	/// In examine mode the win texture is swapped for one loaded from Resources; otherwise the
	/// texture assigned in the scene is kept.
	/// </summary>
	private void Start()
	{
		if (AccountControl.isExamineMode)
		{
			WinTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sl_sh");
		}
	}

	public override void Refresh()
	{
		base.Refresh();
		SetResult();
	}

	/// <summary>
	/// Sets all six currency labels to a formatted zero first, so a currency missing from
	/// EndBattleRewardList shows zero instead of a value left by an earlier refresh.
	/// </summary>
	public void SetResult()
	{
		damage.text = worldBossController.DamageValue.ToString();
		label_Rank.text = worldBossController.MyRank.ToString();
		label_Gold.text = label_Oil.text = label_Iron.text = label_Color.text = label_Part.text = label_Sw.text = Currency.ToChineseK(0);
		// Non-currency rewards and currency types without a label are skipped; if a type appears
		// twice, the later entry overwrites the earlier one.
		for (int i = 0; i < worldBossController.EndBattleRewardList.Count; i++)
		{
			if (worldBossController.EndBattleRewardList[i].GetRewardInfo() is Currency)
			{
				Currency currency = worldBossController.EndBattleRewardList[i].GetRewardInfo() as Currency;
				int rewardCount = worldBossController.EndBattleRewardList[i].rewardCount;
				switch (currency.type)
				{
				case Currency.CURRENCY_TYPE.GOLD:
					label_Gold.text = Currency.ToChineseK(rewardCount);
					break;
				case Currency.CURRENCY_TYPE.OIL:
					label_Oil.text = Currency.ToChineseK(rewardCount);
					break;
				case Currency.CURRENCY_TYPE.STEEL:
					label_Iron.text = Currency.ToChineseK(rewardCount);
					break;
				case Currency.CURRENCY_TYPE.COLORMETAL:
					label_Color.text = Currency.ToChineseK(rewardCount);
					break;
				case Currency.CURRENCY_TYPE.PRECISIONPART:
					label_Part.text = Currency.ToChineseK(rewardCount);
					break;
				case Currency.CURRENCY_TYPE.PRESTIGE:
					label_Sw.text = Currency.ToChineseK(rewardCount);
					break;
				}
			}
		}
	}

	public void Exit()
	{
		battleController.ChangeScene();
	}

	/// <summary>
	/// Routes the back action to Exit, so leaving this panel always changes scene.
	/// </summary>
	public override void ReturnBack()
	{
		Exit();
	}
}

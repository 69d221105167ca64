/*
 * Fills one row of the guild ranking list from a WorldBossGuild passed in as an object. The top
 * three ranks get sprite badges instead of a number. Check opens the member view for the row's
 * guild through WorldBossAction, WorldBossController and WorldBossPanel.
 */
using UnityEngine;

public class WorldBossGuildRankItem : MonoBehaviour, IItemValue
{
	public UISprite Sprite_Lv;

	public UISprite bg;

	public UILabel label_name;

	public UILabel label_demage;

	public UILabel label_contribuiton;

	public UILabel label_rank;

	public UISprite rangkBg;

	private WorldBossGuild guild;

	private WorldBossController worldBossController => GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;

	/// <summary>
	/// A null item hides the row. Any other non-WorldBossGuild item makes the cast throw. The
	/// damage label appends a configured string to the raw damage number.
	/// </summary>
	public void SetItemValue(object item)
	{
		if (item != null)
		{
			guild = (WorldBossGuild)item;
			base.gameObject.SetActive(true);
			label_name.text = guild.name;
			label_demage.text = guild.damage + Config.ConfigString[2641];
			label_contribuiton.text = guild.contribuition.ToString();
			label_rank.text = guild.rank.ToString();
			// Ranks 1 to 3 hide the number and show a rank sprite and a background sprite; any
			// other rank, including 0, shows the number and hides both.
			switch (guild.rank)
			{
			case 1:
				Sprite_Lv.spriteName = "jskh_05";
				Sprite_Lv.gameObject.SetActive(value: true);
				label_rank.gameObject.SetActive(value: false);
				rangkBg.gameObject.SetActive(value: true);
				rangkBg.spriteName = "paihangbang_mc1";
				break;
			case 2:
				Sprite_Lv.spriteName = "jskh_06";
				Sprite_Lv.gameObject.SetActive(value: true);
				label_rank.gameObject.SetActive(value: false);
				rangkBg.gameObject.SetActive(value: true);
				rangkBg.spriteName = "paihangbang_mc2";
				break;
			case 3:
				Sprite_Lv.spriteName = "jskh_07";
				Sprite_Lv.gameObject.SetActive(value: true);
				label_rank.gameObject.SetActive(value: false);
				rangkBg.gameObject.SetActive(value: true);
				rangkBg.spriteName = "paihangbang_mc3";
				break;
			default:
				Sprite_Lv.gameObject.SetActive(value: false);
				label_rank.gameObject.SetActive(value: true);
				rangkBg.gameObject.SetActive(value: false);
				break;
			}
		}
		else
		{
			base.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// The guild field is kept when a null item hides the row, so this can return the previously
	/// shown guild.
	/// </summary>
	public object GetItemValue()
	{
		return guild;
	}

	/// <summary>
	/// Asks WorldBossAction for the guild's members, stores the guild as CurGuild and then shows
	/// the member list. A non-null SetItemValue call must come first, or guild.id throws.
	/// </summary>
	public void Check()
	{
		WorldBossAction.GetInstance().CheckGuildPlayer(guild.id);
		worldBossController.CurGuild = guild;
		WorldBossPanel.GetInstance().ShowMember();
	}
}

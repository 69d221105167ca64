/*
 * Fills one technology row from a `GuildTechnologyData` and handles its click. A row is unlocked
 * when the guild level reaches the technology's `minGuildLevel`. Unlocked rows show upgrade
 * progress and an enabled button. Locked rows show the level requirement and a button whose
 * collider is off. Clicking an unlocked row stores its data as `guildController.CurTecData` and
 * switches `TechnologyGroup` to the contribution window.
 */
using UnityEngine;

public class TechnologyItem : MonoBehaviour , IItemValue
{
    GuildTechnologyData data;
    public UIIcon icon;
    public UILabel label_name;
    public UILabel label_dis;
    public UILabel label_pro;
    public UILabel label_need;
    public GameObject maxGO;
    public UIProgressBar bar;
    public GameObject Btn_LvUp;

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

	public void SetItemValue(object item) {
        // A null item leaves the row unchanged. `data` then stays as it was, or null if the row
        // was never filled.
        if (item != null)
        {
            data = (GuildTechnologyData)item;
            label_name.text = data.GetInfo.name;
            label_dis.text = data.GetInfo.describe;
			icon.SetIcon(data.GetInfo);
            maxGO.SetActive(false);
            if (guildController.MyGuild.Level >= data.GetInfo.minGuildLevel)
            {
                label_pro.gameObject.SetActive(true);
                label_need.gameObject.SetActive(false);
                // Progress is the current amount over the upgrade cost: 30 of 120 gives a bar of
                // 0.25 and the text "30/120".
                bar.value = data.NowNum * 1f / data.GetInfo.upLevelNeedCurrencyNums * 1f;
                label_pro.text = data.NowNum + "/" + data.GetInfo.upLevelNeedCurrencyNums;
                Btn_LvUp.GetComponent<BoxCollider>().enabled = true;
                // Turning the button off and on makes its components run through their disable and
                // enable handling again after the collider change.
                Btn_LvUp.SetActive(false);
                Btn_LvUp.SetActive(true);
            }
            else
            {
                label_pro.gameObject.SetActive(false);
                label_need.gameObject.SetActive(true);
                bar.value = 0;
                label_need.text = Config.ConfigString[28] + data.GetInfo.minGuildLevel;
                Btn_LvUp.GetComponent<BoxCollider>().enabled = false;
                Btn_LvUp.SetActive(false);
                Btn_LvUp.SetActive(true);
            }
        }
	}

	public object GetItemValue() {
		return data;
	}

    public void OnClick()
    {
		// Repeats the level check, so a locked row only shows tip 1635 and does not change the
		// current technology.
		if (guildController.MyGuild.Level >= data.GetInfo.minGuildLevel)
		{
			guildController.CurTecData = data;
            TechnologyGroup.GetInstance().ShowContribution();
		}
		else
		{
			TipManager.GetInstance().ShowTip(1635);
		}
    }
}

/*
 * Shows one DrawBlueMapData entry in a list cell. SetItemValue stores the entry and redraws it.
 * Refresh has two paths: open entries show stars and free draws on a white texture, and locked
 * entries show level, rank and prestige requirements on a gray one. OnClick passes open entries to
 * the DrawBlueMapPanel detail view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrawBlueMapItem : MonoBehaviour, IItemValue
{
	public UILabel labNeedLv;

	public UILabel labNeedPretige;

	public UILabel labFreeChange;

	public GameObject lockObj;

	public GameObject starObj;

	public GameObject noStarObj;

	public UITexture texture;

	public List<GameObject> starList;

	private DrawBlueMapData drawBlueMapData;

	public void SetItemValue(object item)
	{
		// The cast throws if item is not a DrawBlueMapData, and Refresh reads the stored value, so
		// it must be set first.
		this.drawBlueMapData = (DrawBlueMapData)item;
		this.Refresh();
	}

	public object GetItemValue()
	{
		return this.drawBlueMapData;
	}

	public void Refresh()
	{
		if (this.drawBlueMapData.IsOpen)
		{
			this.lockObj.SetActive(false);
			this.labNeedLv.text = string.Empty;
			this.labNeedPretige.text = string.Empty;
			if (this.drawBlueMapData.freeTime > 0)
			{
				this.labFreeChange.text = Config.ConfigString[987] + "x" + this.drawBlueMapData.freeTime;
			}
			else
			{
				this.labFreeChange.text = string.Empty;
			}
			if (this.drawBlueMapData.level > 0)
			{
				this.noStarObj.SetActive(false);
				this.starObj.SetActive(true);
				// Shows the first level stars and hides the rest: with level 3 and five stars,
				// indices 0–2 show and 3–4 hide.
				for (int i = 0; i < this.starList.Count; i++)
				{
					if (i < (int)this.drawBlueMapData.level)
					{
						this.starList[i].SetActive(true);
					}
					else
					{
						this.starList[i].SetActive(false);
					}
				}
			}
			else
			{
				this.noStarObj.SetActive(true);
				this.starObj.SetActive(false);
			}
			this.texture.color = Color.white;
		}
		else
		{
			// The America area type hides the lock icon, but the requirement text is still filled
			// in.
			if (AccountControl.GetInstance().GetAreaType() != AreaType.America)
			{
				this.lockObj.SetActive(true);
			}
			else
			{
				this.lockObj.SetActive(false);
			}
			this.starObj.SetActive(false);
			this.noStarObj.SetActive(false);
			this.labFreeChange.text = string.Empty;
			// Levels above 1 fill both player level and rank name, with {Rank} left blank for an
			// unknown rank; literal backslash-n pairs become real line breaks.
			if (this.drawBlueMapData.level > 1)
			{
				string text = Config.ConfigString[966].Replace("{PlayerLevel}", this.drawBlueMapData.drawBlueMapInfo.needLv.ToString());
				string text2 = string.Empty;
				MilitaryRankInfo militaryRankInfo = MilitaryRankPool.GetMilitaryRankInfo((ushort)this.drawBlueMapData.drawBlueMapInfo.needRankLv);
				if (militaryRankInfo != null)
				{
					text2 = militaryRankInfo.militaryName;
				}
				text = text.Replace("{Rank}", text2);
				this.labNeedLv.text = text.Replace("\\n", "\n");
			}
			else
			{
				this.labNeedLv.text = Config.ConfigString[1000].Replace("{PlayerLevel}", this.drawBlueMapData.drawBlueMapInfo.needLv.ToString());
			}
			this.labNeedPretige.text = Config.ConfigString[967].Replace("{prestige}", GameManager.GetInstance().GetPlayer().ToChineseK(this.drawBlueMapData.drawBlueMapInfo.needCredit));
			this.texture.color = Config.GetColorOfGray();
		}
	}

	public void OnClick()
	{
		// Clicks on locked entries do nothing, nor when the lookup gives no DrawBlueMapPanel.
		if (this.drawBlueMapData.IsOpen)
		{
			DrawBlueMapPanel drawBlueMapPanel = PanelManager.GetInstance().GetPanel(Config.DrawBlueMapPanel) as DrawBlueMapPanel;
			if (drawBlueMapPanel != null)
			{
				drawBlueMapPanel.ShowDrawMapDetail(this.drawBlueMapData);
			}
		}
	}
}

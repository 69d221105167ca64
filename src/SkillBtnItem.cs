/*
 * Shows one skill slot in the interface. SetItemValue takes a SpellForPlayer and sets the lock
 * sprite, the grey or white portrait, the level label and the icon. Refresh redraws the level and
 * icon for the current skill, and OnSelect toggles the lockedPic object.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class SkillBtnItem : MonoBehaviour, IItemValue
{
	private const string colorLevel = "[00a8ff]";

	public UIIcon Icon;

	public UISprite capPic;

	public UISprite uiLockSide;

	public UISprite lockedPic;

	public int capId;

	public int skillId;

	public int Num;

	public UILabel skillLevel;

	public UISprite arrowPic;

	public GameObject Select;

	public SpellForPlayer skill;

	private SchoolHandler schoolController
	{
		get
		{
			Player player = GameManager.GetInstance().GetPlayer();
			return (SchoolHandler)player.GetHandler(HandlerType.School);
		}
	}

	public SkillBtnItem()
	{
	}

	public object GetItemValue()
	{
		// Returns the skill last given to SetItemValue, which may be null.
		return this.skill;
	}

	private void OnSelect(bool isSelect)
	{
		NGUITools.SetActive(((Component)this.lockedPic).gameObject, isSelect);
	}

	public void Refresh()
	{
		Player _player = GameManager.GetInstance().GetPlayer();
		OfficerHandler _officerController = (OfficerHandler)_player.GetHandler(HandlerType.Officer);
		SchoolHandler _schoolController = (SchoolHandler)_player.GetHandler(HandlerType.School);
		Officer _officer = _officerController.GetOfficer(this.capId);
		if (_officer == null)
		{
			_officer = _schoolController.GetCapFromAcademy(this.capId);
		}
		// Refresh assumes skill is not null, since it reads skill.level and skill.spellInfo.
		this.skillLevel.text = string.Concat("[00a8ff]Lv.", this.skill.level);
		this.Icon.SetIcon(string.Concat(Config.SkillIconPath, this.skill.spellInfo.icon), 84, 84);
	}

	public void SetItemValue(object item)
	{
		this.skill = (SpellForPlayer)item;
		// A null skill shows an empty slot: locked, grey, no level text and uiLockSide hidden.
		if (this.skill == null)
		{
			((Component)this.lockedPic).GetComponent<UISprite>().enabled = true;
			((Component)this.capPic).GetComponent<UISprite>().color = Color.grey;
			this.skillLevel.text = string.Empty;
			((Component)this.uiLockSide).GetComponent<UISprite>().enabled = false;
		}
		else
		{
			// A closed skill clears skillLevel.text, so a reused button shows no level.
			if (this.skill.isOpen != 1)
			{
				((Component)this.lockedPic).GetComponent<UISprite>().enabled = true;
				((Component)this.capPic).GetComponent<UISprite>().color = Color.grey;
				this.skillLevel.text = string.Empty;
			}
			else
			{
				((Component)this.lockedPic).GetComponent<UISprite>().enabled = false;
				((Component)this.capPic).GetComponent<UISprite>().color = Color.white;
				this.skillLevel.text = string.Concat("[00a8ff]Lv.", this.skill.level);
			}
			UnityEngine.Debug.LogError(this.skill.spellInfo.icon);
			// The icon path is Config.SkillIconPath plus spellInfo.icon, drawn at 84 by 84.
			this.Icon.SetIcon(string.Concat(Config.SkillIconPath, this.skill.spellInfo.icon), 84, 84);
		}
	}
}

/*
 * Shows one reward card in the guild Guanka reward panel. It highlights itself when its index
 * equals the controller's RewardPos. On click it records that index and asks the server to open
 * the reward, which GuildGuankaAction.OnApplyReward then places into the picked slot.
 */
using UnityEngine;

public class CardItem : MonoBehaviour ,IItemValue
{
	public UIIcon icon;
	public UILabel label_name;	
	public GameObject OpenObj;
	public GameObject ClosedObj;
	public GameObject SelectObj;
	
	RewardData data;
	public int index;
	
	private GuildGuankaController guildGuankaController
	{
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
	}
	
	public void SetItemValue(object item){
		data = (RewardData)item;
		label_name.text = data.GetRewardNameWithColor() + "x" + data.rewardCount;
		icon.SetIcon(data.GetRewardInfo());	
		// Only the card whose index equals RewardPos shows SelectObj, so refreshing all cards
		// moves the highlight.
		if (guildGuankaController.RewardPos == index) {
			SelectObj.SetActive(true);	
		}else {
			SelectObj.SetActive(false);	
		}
	}
	
	public void Closed(){
		ClosedObj.SetActive(true);
		OpenObj.SetActive(false);
	}
	public object GetItemValue(){
		return data;
	}
	public void OnClick(){
		// Clicks are ignored while the detail item's animation plays. RewardPos is set before the
		// request because OnApplyReward reads it. State 1 sends the request, State 2 shows tip
		// 30202, and other states do nothing.
		if (!GuildGuankaPanel.GetInstance().detailItem.isPlayAnimation) {
			guildGuankaController.RewardPos = index;	
			if (guildGuankaController.curGuankaData.State==1) {
				GuildGuankaAction.GetInstance().ApplyReward((short)guildGuankaController.curGuankaData.id);
			}else if(guildGuankaController.curGuankaData.State==2){
				TipManager.GetInstance().ShowTip(30202);
			}			
		}	
	}
	public void Open(){
		if (GetComponent<Animation>()) {
			GetComponent<Animation>().Play();
		}
	}
}

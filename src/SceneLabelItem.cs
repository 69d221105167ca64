/*
 * Draws one scene tab: count and name labels, a three-star tier for open scenes, an optional red
 * point and a highlight for the current scene. Clicking an open tab makes it CurrentSceneInfo and
 * refreshes the map panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneLabelItem : MonoBehaviour, IItemValue
{
	//大战役的名称
	public UILabel label_num;
	//大战役的说明
	public UILabel label_word;
	//可以显示的部分
	public GameObject mask;
	//点击以后的红色点
	public GameObject RedPoint;
	public GameObject selectObj;
	public GuankaSceneInfo info;
	public GameObject star;

	public List<UISprite> stars;
	private GuankaController guankaController
	{
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
	}
	
	public void SetItemValue(object item)
	{
		info = (GuankaSceneInfo)item;
		label_num.text = info.GetCountName;
		label_word.text = info.GetSceneName;
		if(info.State != GuankaState.CLOSE)
		{
			star.SetActive(true);
			mask.SetActive(false);
			label_word.color = Color.white;
			//先获取当前的星星数量，
			int count = guankaController.GetStarsForThisScene(info);
			// Stars light in steps of six: under 6 none, 6 to 11 one, 12 to 17 two, and 18 or more
			// all three. For example, 13 lights stars 0 and 1.
			if(count >= 6 && count < 12)
			{
				stars[0].spriteName = "TY_XX_2";
				stars[1].spriteName = "TY_XX_1";
				stars[2].spriteName = "TY_XX_1";
			}
			if(count >= 12 && count < 18)
			{
				stars[0].spriteName = "TY_XX_2";
				stars[1].spriteName = "TY_XX_2";
				stars[2].spriteName = "TY_XX_1";
			}
			if(count >= 18)
			{
				stars[0].spriteName = "TY_XX_2";
				stars[1].spriteName = "TY_XX_2";
				stars[2].spriteName = "TY_XX_2";
			}
			if(count < 6)
			{
				stars[0].spriteName = "TY_XX_1";
				stars[1].spriteName = "TY_XX_1";
				stars[2].spriteName = "TY_XX_1";
			}
		}
		else
		{
			star.SetActive(false);
			label_word.color = new Color(0.5f,0.5f,0.5f);
			mask.SetActive(true);
		}

		// RedPoint may be unassigned, so it is only touched when present.
		if(RedPoint)
		{
			if(info.IsNeedRedPoint())
			{
				RedPoint.SetActive(true);
			}
			else
			{
				RedPoint.SetActive(false);
			}
		}
	
		// The comparison is by id, so CurrentSceneInfo must already be set when tabs are drawn.
		if(info.id == guankaController.CurrentSceneInfo.id)
		{
			
			selectObj.SetActive(true);
			label_num.color = Color.white;
		}
		else
		{
			selectObj.SetActive(false);
			label_num.color = new Color(0.5f, 0.5f, 0.5f);
		}
		
		// This check runs last, so a function state other than Open hides the stars even for open
		// scenes.
		FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuanKaStar);
		if(state != FunctionShieldState.Open)
		{
			star.SetActive(false);
		}
	}
	
	public object GetItemValue()
	{
		return info;
	}

	/// <summary>
	/// 开启大战役
	/// </summary>
	void OnClick()
	{
		if(info.State != GuankaState.CLOSE)
		{
			guankaController.CurrentSceneInfo = info;
            GuankaMapPanel.GetInstance().Refresh();
		}
		else
		{
			TipManager.GetInstance().ShowTip(24003);
		}		
	}
}

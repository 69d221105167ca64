/*
 * Draws one stage on the Guanka map from a GuankaMapInfo: name, earned stars, boss marker and
 * background, description side and selection state. A null info gives a dimmed placeholder.
 * SetIndex supplies the slot index that SetItemValue reads to pick the description side and
 * selection animation, so it must run first; until it does, the index is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapItem : MonoBehaviour, IItemValue
{
	//地图基本信息
	public GuankaMapInfo mapInfo;
	//关卡状态的图标
	public UISprite state;
	//地图名称
	public UILabel Name;
	//地图上百星的列表
	public List<GameObject> stars;
	//选中状态
	public GameObject SelectQ;
	//是否为BOSS地图的标记
	public GameObject bossSign;
	//地图序号
	public UILabel label_count;
	//用序号显示贴图背景，来区别点亮状态下的地图和未点亮的地图
	public UISprite IndexSprite;
	//关卡底图,用于区别boss/*2,普通关卡/*1
	public UISprite Sprite_bg;
	//剧情介绍
	public UILabel label_Des;
	//左侧显示Des的底图对象
	public GameObject Left;
	//右侧显示Des的底图对象
	public GameObject Right;
	//右侧的剧情介绍
	public UILabel label_DesR;
	//播放动画
	public Animation turnAnimation;
	//通关全奖励内容
	public UILabel labAllClearReward;
	
	private int The_index;
	
	/// <summary>
	/// Looked up on every access rather than cached.
	/// </summary>
	private GuankaController guankaController
	{
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
	}
	/// <summary>
	/// 生成地图基本信息
	/// </summary>
	/// <param name="item"></param> 
	public void SetItemValue(object item)
	{
		mapInfo = (GuankaMapInfo)item;
		if(mapInfo != null)
		{
			Name.gameObject.SetActive(true);
			Name.text = mapInfo.name;
            for (int i = 0; i < stars.Count; i++)
            {
                // A star uses TY_XX_2 only when the stage is passed and its index is below
                // StarNums. With StarNums 2 and three stars, stars 0 and 1 get TY_XX_2 and star 2
                // gets TY_XX_1.
                if (mapInfo.State == GuankaState.PASS  && i < mapInfo.StarNums)
				{
					stars[i].GetComponent<UISprite>().spriteName = "TY_XX_2";
				}
				else
				{
					stars[i].GetComponent<UISprite>().spriteName = "TY_XX_1";
				}
			}
			// Slots 3 and 5 show the description on the left and every other slot on the right;
			// the selection animation below follows the same split.
			if(The_index != 3 && The_index != 5)
			{
				Right.SetActive(true);
				Left.SetActive(false);
			}
			else
			{
				Right.SetActive(false);
				Left.SetActive(true);
			}
			
			//需要找到当前关卡对应的角标
				if(guankaController.CurShowMapInfo == mapInfo)
				{
					if(The_index != 3 && The_index != 5)
					{
						GetComponent<Animation>().Play("SelectMap");
					}
					else
					{
						GetComponent<Animation>().Play("SelectMap2");
					}
					
					SelectQ.SetActive(true);
					state.gameObject.SetActive(false);
				}
				else
				{
					state.gameObject.SetActive(true);
					SelectQ.SetActive(false);
				}
			
			Sprite_bg.gameObject.SetActive(true);
			if(mapInfo.IsBossStage)
			{
				bossSign.SetActive(true);
				Sprite_bg.spriteName = "guanka_q_2";
			}
			else
			{
				bossSign.SetActive(false);
				Sprite_bg.spriteName = "guanka_q_1";
			}
			
			IndexSprite.alpha = 1f;
			
			bossSign.GetComponent<UISprite>().alpha = 1f;
			
			state.alpha = 1f;
			
			// Escaped \n sequences in the text become real line breaks, and both labels get the
			// same text.
			label_Des.text = mapInfo.describe.Replace("\\n","\n");
			label_DesR.text = mapInfo.describe.Replace("\\n","\n");
		}
		else
		{
			Name.gameObject.SetActive(false);
			for (int i = 0; i < stars.Count; i++)
			{
				stars[i].GetComponent<UISprite>().spriteName = "TY_XX_1";
			}
			
			SelectQ.SetActive(false);
			state.gameObject.SetActive(true);
			
			// A null entry is drawn at 0.3 alpha with its background hidden.
			IndexSprite.alpha = 0.3f;
			
			bossSign.GetComponent<UISprite>().alpha = 0.3f;
			
			state.alpha = 0.3f;
			
			IndexSprite.color = Color.white;
			Sprite_bg.gameObject.SetActive(false);
		}
	}
	
	public object GetItemValue()
	{
		return mapInfo;
	}
	
	/// <summary>
	/// 设置地图贴图和右下角的角标
	/// </summary>
	/// <param name="index"></param> 
	/// <param name="isBossStage"></param> 
	/// <param name="mapInfo"></param> 
	public void SetIndex(int index, bool isBossStage, GuankaMapInfo mapInfo)
	{
		// The reward label is cleared first so a reused item does not keep an earlier boss stage's
		// text.
		labAllClearReward.gameObject.SetActive(false);
		labAllClearReward.text = string.Empty;
		The_index = index;
		
		// The sprite name is one-based: index 0 gives GQ_S_1.
		IndexSprite.spriteName = "GQ_S_" + (index + 1).ToString();
		if (isBossStage )
		{
			bossSign.SetActive(true);
			
			labAllClearReward.gameObject.SetActive(true);
			if(mapInfo != null)
			{
				labAllClearReward.text = mapInfo.awardItemTips;
			}
		}
	}
}

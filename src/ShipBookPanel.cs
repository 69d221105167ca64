/*
 * Paged, level-filtered ship catalogue with four ships per page. CheckList filters the
 * ArtBookController list by the six level toggles, recomputes totalPage and clamps viewIndex.
 * Refresh then takes the current page's slice, fills the item and page-dot pools and shows the lit
 * count and catalogue bonus stats. PageUp and PageDown move viewIndex and run a coroutine that
 * refreshes between the start and end page animations. Cells call back into ShowShipDetail and
 * ShowGetWay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipBookPanel : BasePanel
{
	//每一页显示4个舰船
	private const int pageCellNum = 4;

	/// <summary>
	/// 详细信息的界面
	/// </summary>
	public GameObject shipBookDetailObj;

	/// <summary>
	/// 详细信息按钮
	/// </summary>
	public ShipBookDetailItem shipBookDetailItem;

	/// <summary>
	/// 舰船列表
	/// </summary>
	public UIGrid grid;

	/// <summary>
	/// 指示页面页数
	/// </summary>
	public UIGrid pageGrid;

	/// <summary>
	///点亮数量
	/// </summary>
	public UILabel labFinish;

	/// <summary>
	///攻击力
	/// </summary>
	public UILabel labAtk;

	/// <summary>
	///攻击力系数
	/// </summary>
	public UILabel labAtkPercent;

	/// <summary>
	///HP
	/// </summary>
	public UILabel labHpVolume;

	/// <summary>
	///HP系数
	/// </summary>
	public UILabel labHpVolumePercent;

	/// <summary>
	///命中
	/// </summary>
	public UILabel labHit;

	/// <summary>
	///闪避
	/// </summary>
	public UILabel labDoge;

	/// <summary>
	///暴击
	/// </summary>
	public UILabel labCritical;

	/// <summary>
	///抗暴击
	/// </summary>
	public UILabel labReCritical;

	/// <summary>
	/// 翻页Animation
	/// </summary>
	public Animation pageAni;

	/// <summary>
	/// 选择Toggle列表
	/// </summary>
	public UIToggle toggle0;
	/// <summary>
	/// toggle0 to toggle5 each match one warship level, 0 to 5, in CheckList.
	/// </summary>
	public UIToggle toggle1;
	public UIToggle toggle2;
	public UIToggle toggle3;
	public UIToggle toggle4;
	public UIToggle toggle5;

	/// <summary>
	/// 页面下标
	/// </summary>
	private int viewIndex;

	/// <summary>
	/// 页面总张数
	/// </summary>
	private int totalPage;

	/// <summary>
	/// 舰船图鉴列表的池
	/// </summary>
	private UIItemListPool shipBookItemPool = new UIItemListPool();

	/// <summary>
	/// Page indicator dots, one per page.
	/// </summary>
	private UIItemListPool pagePointItemPool = new UIItemListPool();
	
	//图鉴的数据
	private ArtBookController artBookController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController;
		}
	}

	public GameObject GetWay;

	public UILabel getWayLabel;
		
	/// <summary>
	/// 初始化
	/// </summary>
	/// <returns>The init.</returns>
	public override IEnumerator Init()
	{
		// Sets up both pools and the detail item's cost pool before base Init.
		shipBookItemPool.Init(Config.ShipBookItem, 1, grid.gameObject);
		pagePointItemPool.Init(Config.PagePoint, 1, pageGrid.gameObject);
		shipBookDetailItem.Init();
		return base.Init();
	}
	
	/// <summary>
	/// Show时调用
	/// </summary>
	/// <returns>The show.</returns>
	public override IEnumerator Show()
	{
		PlayerTitle.GetInstance().ShowPlayerTitle(false);
		// The detail view is closed each time the panel shows.
		shipBookDetailObj.SetActive(false);
		return base.Show();
	}
	
	/// <summary>
	/// 刷新舰船图鉴
	/// </summary>
	public override void Refresh()
	{
		base.Refresh();
		// CheckList also updates totalPage and clamps viewIndex, so it must run before the slice
		// is taken.
		List<ShipBookData> checkList = CheckList();

		//显示4个
		int num = pageCellNum;
		// The last page may be short: 10 ships on viewIndex 2 gives 8 + 4 = 12 ≥ 10, so num = 10 −
		// 8 = 2.
		if (viewIndex * pageCellNum + num >= checkList.Count)//判断每页是否应该显示的个数
		{
			num = checkList.Count - viewIndex * pageCellNum;
		}
		shipBookItemPool.Refresh(checkList.GetRange(viewIndex * pageCellNum, num), "SetItemValue", string.Empty);
		pagePointItemPool.Refresh(totalPage);
		
		//点亮数量
		labFinish.text = artBookController.GetLightShipBookList().Count + "/" + artBookController.GetShipBookDataList().Count;
		//攻击力
		labAtk.text = artBookController.GetFightProperty().atk.ToString();
		//攻击力系数
		labAtkPercent.text = (int)(artBookController.GetFightProperty().atkPercent/100f) + "%";
		//HP
		labHpVolume.text = artBookController.GetFightProperty().hpVolume.ToString();
		//HP系数
		labHpVolumePercent.text = (int)(artBookController.GetFightProperty().hpVolumePercent/100f) + "%";
		//命中
		labHit.text = artBookController.GetFightProperty().hit.ToString();
		//闪避
		labDoge.text = artBookController.GetFightProperty().dodge.ToString();
		//暴击
		labCritical.text = artBookController.GetFightProperty().crit.ToString();
		//抗暴击
		labReCritical.text = artBookController.GetFightProperty().resistCrit.ToString();

		//指定页数
		for (int i = 0; i < totalPage; i++)
		{
			// Reads the first totalPage dots and marks only the one at viewIndex.
			GameObject item = pagePointItemPool.GetItemList()[i];
			PagePoint pagePoint = item.GetComponent<PagePoint>();
			if (i == viewIndex)
			{
				pagePoint.SetPoint(true);
			}
			else
			{
				pagePoint.SetPoint(false);
			}
		}
		pageGrid.Reposition();
		// Also refreshes the detail item, which returns early while no ship is picked.
		shipBookDetailItem.Refresh();
	}

	/// <summary>
	/// 根据狗仔Toggle选择显示等级舰船
	/// </summary>
	/// <returns>The list.</returns>
	public List<ShipBookData> CheckList()
	{
		List<ShipBookData> checkList = new List<ShipBookData>();
		List<ShipBookData> shipBookList = artBookController.GetShipBookDataList();
		for (int i = 0; i < shipBookList.Count; i++)
		{
			ShipBookData temp = shipBookList[i];
			WarshipInfo info = temp.shipBookInfo.warshipInfo;
			
			// Levels outside 0 to 5 fall to default and are never listed.
			switch (info.lv)
			{
			case 0:
				if (toggle0.value)
				{
					checkList.Add(temp);
				}
				break;
			case 1:
				if (toggle1.value)
				{
					checkList.Add(temp);
				}
				break;
			case 2:
				if (toggle2.value)
				{
					checkList.Add(temp);
				}
				break;
			case 3:
				if (toggle3.value)
				{
					checkList.Add(temp);
				}
				break;
			case 4:
				if (toggle4.value)
				{
					checkList.Add(temp);
				}
				break;
			case 5:
				if (toggle5.value)
				{
					checkList.Add(temp);
				}
				break;
			default:
				break;
			}
		}

		//总共页数
		totalPage = checkList.Count % pageCellNum > 0 ? checkList.Count / pageCellNum + 1 : checkList.Count / pageCellNum;
		// 10 matches give 10 % 4 = 2 > 0, so 3 pages, and a viewIndex of 5 drops to 2; with no
		// match totalPage is 0, viewIndex becomes −1 and the next check sets it to 0.
		if (viewIndex >= totalPage)
		{
			viewIndex = totalPage - 1;
		}
		if (viewIndex < 0)
		{
			viewIndex = 0;
		}
		return checkList;
	}

	/// <summary>
	/// 向前翻页
	/// </summary>
	public void PageUp()
	{
		// Does nothing on the first page.
		if (viewIndex == 0)
		{
			return;
		}
		viewIndex--;
		// The coroutine runs on GameManager, so its loops check this panel's gameObject and
		// pageAni themselves.
		GameManager.GetInstance().StartCoroutine(PageUpE());
	}

	public IEnumerator PageUpE()
	{
		// Waits out the start clip, refreshes to the new page, plays the end clip, then resets x
		// to 0 and toggles the object off and on.
		pageAni.Play("PageUpStart");
		while (gameObject != null && gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
		{
			yield return 1;
		}
		
		Refresh();
		
		if (gameObject != null && gameObject.activeSelf && pageAni != null)
		{
			pageAni.Play("PageUpEnd");
		}
		
		while (pageAni.isPlaying)
		{
			yield return 1;
		}
		if (pageAni.transform.localPosition.x != 0)
		{
			pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
		}
		pageAni.gameObject.SetActive(false);
		pageAni.gameObject.SetActive(true);
	}

	/// <summary>
	/// 向后翻页
	/// </summary>
	public void PageDown()
	{
		// Does nothing on the last page.
		if (viewIndex == totalPage - 1)
		{
			return;
		}
		viewIndex++;
		GameManager.GetInstance().StartCoroutine(PageDownE());
	}

	public IEnumerator PageDownE()
	{
		// Same sequence as PageUpE with the PageDown clips.
		pageAni.Play("PageDownStart");
		while (gameObject != null && gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
		{
			yield return 1;
		}
		
		Refresh();
		
		if (gameObject != null && gameObject.activeSelf && pageAni != null)
		{
			pageAni.Play("PageDownEnd");
		}
		
		while (pageAni.isPlaying)
		{
			yield return 1;
		}
		if (pageAni.transform.localPosition.x != 0)
		{
			pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
		}
		pageAni.gameObject.SetActive(false);
		pageAni.gameObject.SetActive(true);
	}

	/// <summary>
	/// 显示详细的舰船信息
	/// </summary>
	public void ShowShipDetail(ShipBookData data)
	{
		// Shows the view first, then binds the data, which refreshes the detail item.
		shipBookDetailObj.SetActive(true);
		shipBookDetailItem.SetItemValue(data);
	}

	/// <summary>
	/// 点击toggle
	/// </summary>
	public void OnCheckToggle()
	{
		// A changed filter jumps back to the first page.
		viewIndex = 0;
		Refresh();
	}

	/// <summary>
	/// 点击帮助按钮
	/// </summary>
	public void OnShowHelp()
	{
		TipManager.GetInstance().ShowHelpTip(GameHelpType.ART_BOOK);
	}

	/// <summary>
	/// 关闭舰船详细信息
	/// </summary>
	public void OnCloseShipDetail()
	{
		shipBookDetailObj.SetActive(false);
		// Refreshing through PanelManager redraws the cells, so new signs cleared in OnShowDetail
		// disappear.
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// 返回主界面
	/// </summary>
	public void OnReturnBack()
	{
		PanelManager.GetInstance().ShowPreviousWindow();
	}

	public void CloseGetWay()
	{
		GetWay.SetActive (false);
	}

	public void ShowGetWay(ShipBookData shipBookData)
	{
		GetWay.SetActive (true);
		// Shows the entry's awardWay text.
		getWayLabel.text = shipBookData.shipBookInfo.awardWay;
	}
}

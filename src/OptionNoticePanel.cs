/*
 * Notice panel that runs its NoticeItemGroup's Init and Refresh before the BasePanel steps.
 */
using UnityEngine;
using System.Collections;

public class OptionNoticePanel : BasePanel
{
	public NoticeItemGroup noticeItemGroup;
	
	public override IEnumerator Init()
	{
		noticeItemGroup.Init();
		return base.Init();
	}

	public override void Refresh()
	{
		noticeItemGroup.Refresh();
		base.Refresh();
	}

	public void OnClose()
	{
		PanelManager.GetInstance().ShowPreviousWindow();
	}
}

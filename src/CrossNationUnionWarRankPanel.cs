/*
 * Shows the cross-nation union war ranking, five entries per page, with a union tab and a personal
 * tab. Each view change asks for the page starting at currentPage * cellOfPage. Paging state lives
 * in the controller, so the panel reopens on the last viewed page and tab. The controller's rank
 * callback stores the results and refreshes this panel.
 */
using System.Collections;
using System.Collections.Generic;
        
public class CrossNationUnionWarRankPanel: BasePanel {
        
        #region 组件变量声明
        
        public UIToggle toggleUnion;
        
        public UIToggle togglePersonal;
        
        public UIGrid rankGrid;
        
        public GuildWarRankItem selfRankItem;
        
        public UILabel labPage;
        #endregion
        private int currentPage;
        private int index;
        private UIItemListPool itemListPool = new UIItemListPool ();

        public override IEnumerator Init () {
		itemListPool.Init (Config.GuildWarRankItem, 1, rankGrid.gameObject);
		return base.Init ();
	}
	public override IEnumerator Show () {
        PlayerTitle.GetInstance().HidePlayerTitle();
		// Reopening asks again for the stored page; for example, page 1 requests entries from
		// index 5, up to 5 of them.
		index = crossNationUnionWarController.currentPage*crossNationUnionWarController.cellOfPage;
		CrossNationUnionWarAction.GetInstance ().ApplyCrossNationUnionRank (crossNationUnionWarController.selectRankTypeId,index,crossNationUnionWarController.cellOfPage);
		
		return base.Show ();
	}

	public override void Refresh () {
		base.Refresh ();
		
		selfRankItem.SetItemValue (crossNationUnionWarController.selfIslandRankData);
        List<CrossNationIslandRankData> tmpList = crossNationUnionWarController.rankList;
		itemListPool.Refresh (tmpList, "SetItemValue", string.Empty);
		// The label is 1-based, so page 0 of 3 pages reads "1/3"; with no entries it reads "1/0".
		labPage.text = (crossNationUnionWarController.currentPage+1) + "/" + crossNationUnionWarController.totalRankPage;
	}

    /// <summary>
    /// Switching tabs sets the type (1 for personal, 0 for union) and goes back to page 0 before
    /// requesting.
    /// </summary>
    public void OnCheckPersonal() {
        crossNationUnionWarController.selectRankTypeId = 1;
        crossNationUnionWarController.currentPage = 0;
		index = crossNationUnionWarController.currentPage * crossNationUnionWarController.cellOfPage;
		CrossNationUnionWarAction.GetInstance ().ApplyCrossNationUnionRank (1,index,crossNationUnionWarController.cellOfPage);
		
	}

    public void OnCheckUnion() {
        crossNationUnionWarController.selectRankTypeId = 0;
        crossNationUnionWarController.currentPage = 0;
		index = crossNationUnionWarController.currentPage * crossNationUnionWarController.cellOfPage;
		CrossNationUnionWarAction.GetInstance ().ApplyCrossNationUnionRank (0,index,crossNationUnionWarController.cellOfPage);
	}

    /// <summary>
    /// Does nothing on page 0.
    /// </summary>
    public void OnLastPage() {
		if(crossNationUnionWarController.currentPage-1>=0){
			crossNationUnionWarController.currentPage--;
			index = crossNationUnionWarController.currentPage * crossNationUnionWarController.cellOfPage;
			CrossNationUnionWarAction.GetInstance ().ApplyCrossNationUnionRank (crossNationUnionWarController.selectRankTypeId,index,crossNationUnionWarController.cellOfPage);
		}
	}
    public void OnNextPage() {
		// With 3 pages, the last page is 2, since 2 + 1 < 3 fails there; a list with 0 pages never
		// advances.
		if(crossNationUnionWarController.currentPage+1<crossNationUnionWarController.totalRankPage){
			crossNationUnionWarController.currentPage++;
			index = crossNationUnionWarController.currentPage * crossNationUnionWarController.cellOfPage;
			CrossNationUnionWarAction.GetInstance ().ApplyCrossNationUnionRank (crossNationUnionWarController.selectRankTypeId,index,crossNationUnionWarController.cellOfPage);
		}
	}
	private CrossNationUnionWarController crossNationUnionWarController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
	}
}

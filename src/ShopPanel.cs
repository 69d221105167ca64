/*
 * A shop screen with three tabs, shop, mall and TongShang, each with its own root object, grid and
 * item pool. Init waits for the base panel, builds the pools, works out the mall page count and
 * activates the root for the current tab. Show picks the TongShang tab when that function is open
 * and the shop tab otherwise, then asks the server for the TongShang list. Refresh does nothing
 * until Init has finished. After that it draws the refresh-cost display, the goods of the active
 * tab, the currency totals and the TongShang red point. Tab toggles, paging, the box explanation
 * window and the paid shop refresh drive it from the UI, and Awake publishes the object through a
 * static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// One TongShang entry as drawn and bought by Shoptsitem: the reward currency and amount, remaining
/// free buys, diamond price and count per free buy. The id picks the background texture.
/// </summary>
public class ShopTSPurbuffInfo
{
    public int id;
    public  Currency CurType=new Currency();
    public int tstype;
    public int getresnums;
    public int freenums;
    public int usedDianums;
    public int nextgetresunms;
    public int nextgetdianums;
    public int eachFreeNums;

}
    /// <summary>
    /// Panel controller whose PanelType field decides which pool, grid and root object Refresh and
    /// the tab handlers work on.
    /// </summary>
    public class ShopPanel : BasePanel
    {
        private const int ShopGoodCount = 6;
        private const int MallGoodCount = 6;

        private ShopPanelType PanelType = ShopPanelType.shop;

        /// <summary>
        /// Set in Awake, so GetInstance returns null until this panel has woken.
        /// </summary>
        private static ShopPanel instance = null;

        public UIGrid GoodGrid;
        public UILabel Label_Refresh;

        public UIToggle shop_toggle;

        public UIToggle mall_toggle;
        public UIToggle TS_toggle;
        public GameObject ShopGo;
        public GameObject MallGo; 
        public GameObject TSGO;
        public UILabel labRefreshCost;

        public bool isShow;

        public Animation pageAni;
        public GameObject Left;
        public GameObject Right;

        public GameObject expWin;
        private GameObject boxExpGo;
        public UIGrid Expgrid;
        public UIGrid MallGrid;
        public UIGrid TSGrid;

        int PageIndex = 1;
        int MaxdIndex = 1;
        public GameObject nextObj;
        private float Down_x;
        private float Down_y;
        private float Up_x;
        private float Up_y;
        private UIItemListPool itemListPool = new UIItemListPool();
        private UIItemListPool mallListPool = new UIItemListPool();
        private UIItemListPool TSListPool=new UIItemListPool();
        private bool isInitFinish;

        public UISprite heishiBT_bg;
        public UILabel label_Dia;
        public UILabel label_Gold;
        public UILabel label_Color;
        public UILabel label_Iron;
        public UILabel label_Oil;
        public UILabel label_Part;
        public UILabel label_jianghun;

        public GameObject tsRedPoint;
        public GameObject refreshTips;
        public UILabel refreshCurrencyLabel;
        public UILabel tipLabel1;
        public UILabel tipLabel2;
        public GameObject tipLabelCenter;
        public UIGrid toggleGrid;
        public UIIcon scrollIcon;
        public GameObject diamondSpriteIcon;
        public GameObject tipSpriteIcon;
        public UIIcon tipIcon;
        public UILabel label_refreshDiamond;

        public UIToggle toggle;
        public GameObject refreshObj;

        private enum ShopPanelType
        {
            mall=1,
            shop = 2,
            TongShang =3,
            
        }

        public static ShopPanel GetInstance()
        {
            return instance;
        }

        private ShopController shopController
        {
            get
            {
                return (ShopController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop);
            }
        }

        private Player player
        {
            get
            {
                return GameManager.GetInstance().GetPlayer();
            }
        }

        public override System.Collections.IEnumerator Init()
        {
            // The base initialisation finishes before any pool is built, and the pools are built
            // before Refresh may run.
            yield return GameManager.GetInstance().StartCoroutine(base.Init());
            // The shop pool holds 6 items and the mall pool 10; the TongShang pool also uses
            // ShopGoodCount.
            itemListPool.Init(Config.ShopGoodsItem, ShopGoodCount, GoodGrid.gameObject);
            GoodGrid.Reposition();
            // The box explanation prefab is loaded once here and reused by CheckCopper,
            // CheckSliver and CheckGold.
            boxExpGo = ResManager.LoadExist(Config.ComponentItemPath + Config.BoxExplainItem)as GameObject;
            mallListPool.Init(Config.ShopGoodsItem, 10, MallGrid.gameObject);
            MallGrid.Reposition();
            // Rounded-up page count at six goods per page: 13 goods give 13/6+1 = 3 pages, 12 give
            // exactly 2, and an empty list gives 0.
            MaxdIndex = shopController.Mall_GoodsList.Count % ShopGoodCount == 0 ? shopController.Mall_GoodsList.Count / ShopGoodCount : shopController.Mall_GoodsList.Count / ShopGoodCount + 1;
            TSListPool.Init(Config.ShopTSItem,ShopGoodCount, TSGrid.gameObject);
            TSGrid.Reposition();
            // From here on Refresh may run; earlier calls do nothing.
            isInitFinish = true;
            if (PanelType == ShopPanelType.mall)
            {
                ShopGo.SetActive(false);
                MallGo.SetActive(true);
                TSGO.SetActive(false);
            }
            else if (PanelType == ShopPanelType.shop)
            {
                ShopGo.SetActive(true);
                MallGo.SetActive(false);                
                TSGO.SetActive(false);

                // In examine mode the refresh button stays hidden.
                if(AccountControl.isExamineMode)
                {
                    refreshObj.SetActive(false);
                }
                else
                {
                    refreshObj.SetActive(true);
                }
            }
            else if(PanelType==ShopPanelType.TongShang)
            {
                TSGO.SetActive(true);
                MallGo.SetActive(false);
                ShopGo.SetActive(false);
            }
        }

        public override IEnumerator Show()
        {
            // The panel opens on the TongShang tab when that function is open and on the shop tab
            // otherwise; Show never opens on the mall tab.
            FunctionShieldState isShowTSTab = (GameManager.GetInstance().GetPlayer().GetOpenFunctionState(
                FunctionShieldType.TongShang));
            if (isShowTSTab == FunctionShieldState.Open)
            {
                PanelType = ShopPanelType.TongShang;
                shop_toggle.value = false;
                mall_toggle.value = false;
                TS_toggle.value = true;
                ShopGo.SetActive(false);
                MallGo.SetActive(false);
                TSGO.SetActive(true);
            }
            else
            {
                PanelType = ShopPanelType.shop;
                shop_toggle.value = true;
                mall_toggle.value = false;
                TS_toggle.value = false;
                ShopGo.SetActive(true);
                MallGo.SetActive(false);
                TSGO.SetActive(false);            
            }
            // The TongShang list is requested on every show, whichever tab opens, so its red point
            // can be updated.
            ShopAction.GetInstance().ApplyShopTsList();
            isShow = true;
            return base.Show();
        }

        void Awake()
        {
            instance = this;
        }

        public void PageLeft()
        {
            // Moves one page forward, up to MaxdIndex, and plays TurnPage forwards.
            if (PageIndex < MaxdIndex)
            {
                PageIndex ++;
                Refresh();
                pageAni["TurnPage"].speed = 1.0f;
                pageAni.Play("TurnPage");
            }
        }

        public void PageRight()
        {
            // Moves one page back, down to 1, and plays TurnPage backwards from its last frame.
            if (PageIndex > 1)
            {
                PageIndex--;
                Refresh();
                pageAni["TurnPage"].time = pageAni["TurnPage"].length;
                pageAni["TurnPage"].speed = -1.0f;
                pageAni.Play("TurnPage");
            }
        }

        /// <summary>
        /// Feeds the active tab's list to its pool, which calls SetItemValue on each item, and then
        /// repositions the grid. The next-page object is shown only on the mall tab.
        /// </summary>
        private void RefreshGoods()
        {
            List<ShopGoodsForPlayer> goodList = null;
            List<ShopGoodsForPlayer> goodList_mall = null;
            List<ShopTSPurbuffInfo> goodList_ts = null;
            if (PanelType == ShopPanelType.shop)
            {
                goodList = shopController.Shop_GoodsList;
                itemListPool.Refresh(goodList, "SetItemValue");
                GoodGrid.Reposition();
                nextObj.SetActive(false);
            }
            else if (PanelType == ShopPanelType.mall)
            {
                goodList_mall = shopController.Mall_GoodsList;
                mallListPool.Refresh(goodList_mall, "SetItemValue");
                MallGrid.Reposition();
                nextObj.SetActive(true);
            }
            else
            {
                goodList_ts = shopController.TS_Shop_List;
                TSListPool.Refresh(goodList_ts, "SetItemValue");
                TSGrid.Reposition();
                nextObj.SetActive(false);
            }
        }

        public override void Refresh()
        {
            if (isInitFinish)
            {
                Debug.Log("ShopPanel Refresh!");
                base.Refresh();
                if (PanelType == ShopPanelType.shop)
                {
                   // If the backpack holds at least one of item 2602, the refresh is shown as
                   // costing that item, "count/1", with a zero diamond cost. Otherwise the diamond
                   // sprite and the shop's refresh cost are shown.
                   BackpackData data = backpackController.GetData(2602);//更新卡牌刷新
                    if (data != null && data.num > 0)
                    {
                        diamondSpriteIcon.SetActive(false);
                        scrollIcon.gameObject.SetActive(true);
                        scrollIcon.SetIcon(data.GetInfo());
                        labRefreshCost.text = data.num + "/" + 1;

                        tipSpriteIcon.SetActive(false);
                        tipIcon.gameObject.SetActive(true);
                        tipIcon.SetIcon(data.GetInfo());
                        refreshCurrencyLabel.text = "1 ";
                        label_refreshDiamond.text = "0";
                    }
                    else
                    {
                        diamondSpriteIcon.SetActive(true);                 
                        scrollIcon.gameObject.SetActive(false);
                        labRefreshCost.text = "";
                        tipSpriteIcon.SetActive(true);
                        tipIcon.gameObject.SetActive(false);
                        refreshCurrencyLabel.text=shopController.refreshShopCost.ToString();
                        label_refreshDiamond.text = shopController.refreshShopCost.ToString();
                    }
                }
                else
                {
                    scrollIcon.gameObject.SetActive(false);
                    labRefreshCost.text = shopController.refreshShopCost.ToString();
                    tipSpriteIcon.SetActive(true);
                    tipIcon.gameObject.SetActive(false);
                    refreshCurrencyLabel.text = shopController.refreshShopCost.ToString();
                }
                RefreshGoods();
                // The next refresh time is wrapped in an NGUI colour tag and followed by ":00".
                Label_Refresh.text = "[EEEE00]" + shopController.Next_Refresh_Time + "[-]:00";
                label_Dia.text = Currency.ToChineseK(player.Diamond);
                label_Color.text = Currency.ToChineseK(player.ColorMetal);
                label_Gold.text = Currency.ToChineseK(player.gold);
                label_Iron.text = Currency.ToChineseK(player.Iron);
                label_Oil.text = Currency.ToChineseK(player.Oil);
                label_Part.text = Currency.ToChineseK(player.PartsSpare);
                label_jianghun.text = Currency.ToChineseK(player.captainPoint);
                // The red point on the TongShang tab follows IsHaveTsCount.
                if(shopController.IsHaveTsCount())
                {
                    tsRedPoint.SetActive(true);
                }
                else
                {
                    tsRedPoint.SetActive(false);
                }

                if(tipLabel2!=null&&tipLabel1!=null)
                {
                    // Moves the group holding both tip labels by a quarter of their width
                    // difference, using integer division: widths 80 and 120 give an offset of
                    // -(120-80)/4 = -10.
                    int disX = -(tipLabel2.width - tipLabel1.width)/4;
                    tipLabelCenter.transform.localPosition = new Vector3(disX, 0,0);
                }

                FunctionShieldState isShowTSTab = (GameManager.GetInstance().GetPlayer().GetOpenFunctionState(
                    FunctionShieldType.TongShang));
                // The TongShang toggle is shown only while the function is open; the grid is then
                // repositioned so that no gap is left.
                if (isShowTSTab == FunctionShieldState.Open)
                {
                    TS_toggle.gameObject.SetActive(true);
                }
                else
                {
                    TS_toggle.gameObject.SetActive(false);
                }
                toggleGrid.Reposition();
            }
        }

        private void OnRefresh()
        {
            // Sends the refresh request at once, with no confirmation, and closes the refresh
            // tips.
            ShopAction.GetInstance().ApplyRefreshShop(1);
            HideRefreshTips();
        }

            /// <summary>
            /// The toggles are tested in the order mall, shop, TongShang, and the first one that is
            /// on decides the tab. Only the TongShang tab asks the server for its list again.
            /// </summary>
            public void ChoseShopOrMall()
        {
            if (mall_toggle.value)
            {
                PanelType = ShopPanelType.mall;
                ShopGo.SetActive(false);
                TSGO.SetActive(false);
                MallGo.SetActive(true);
                MusicManager.instance.Play(AudioConfig.UI_SelletBattle_SaoDang, null);
            }
            else if(shop_toggle.value)
            {
                PanelType = ShopPanelType.shop;
                ShopGo.SetActive(true);
                TSGO.SetActive(false);
                MallGo.SetActive(false);
                MusicManager.instance.Play(AudioConfig.UI_SelletBattle_SaoDang, null);
            }
            else if(TS_toggle.value)
            {
                PanelType = ShopPanelType.TongShang;
                ShopGo.SetActive(false);
                TSGO.SetActive(true);
                MallGo.SetActive(false);
                MusicManager.instance.Play(AudioConfig.UI_SelletBattle_SaoDang, null);
                ShopAction.GetInstance().ApplyShopTsList();
            }
            // The open shop type on the ShopNew handler is set to NormalShop whichever tab was
            // chosen.
            shopNewController.curShopType = ShopType.NormalShop;
            Refresh();
        }
        public void SetPagetIndex(int index)
        {
            PageIndex = index;
        }

        public void CheckExplain()
        {
            expWin.SetActive(true);
            CheckCopper();
        }

        /// <summary>
        /// Clears the explanation grid and fills it with one item per entry that GetExplainInfoList
        /// returns for key 3. CheckSliver and CheckGold do the same with keys 2 and 1.
        /// </summary>
        public void CheckCopper()
        {
            DelAllItem(Expgrid);

            List<BoxExplainInfo> shopexplist = AwardMedalsPool.GetExplainInfoList(3 );
            for (int i = 0; i < shopexplist.Count; i++)
            {
                GameObject item = NGUITools.AddChild(Expgrid.gameObject,boxExpGo);
                BoxExplainItem boxexp = item.GetComponent<BoxExplainItem>();
                boxexp.SetItem(shopexplist[i]);
            }
            Expgrid.Reposition();
        }

        public void CheckSliver()
        {
            DelAllItem(Expgrid);

            List<BoxExplainInfo> shopexplist = AwardMedalsPool.GetExplainInfoList(2 );
            for (int i = 0; i < shopexplist.Count; i++)
            {
                GameObject item = NGUITools.AddChild(Expgrid.gameObject, boxExpGo);

                BoxExplainItem boxexp = item.GetComponent<BoxExplainItem>();
                boxexp.SetItem(shopexplist[i]);
            }
            Expgrid.Reposition();
        }

        public void ReturnBack()
        {
            PanelManager.GetInstance().ShowPanel(Config.PlayerPanel,false,false);
        }

        public void CheckGold()
        {
            DelAllItem(Expgrid);

            List<BoxExplainInfo> shopexplist = AwardMedalsPool.GetExplainInfoList(1 );
            for (int i = 0; i < shopexplist.Count; i++)
            {
                GameObject item = NGUITools.AddChild(Expgrid.gameObject, boxExpGo);
                BoxExplainItem boxexp = item.GetComponent<BoxExplainItem>();
                boxexp.SetItem(shopexplist[i]);
            }
            Expgrid.Reposition();
        }

        public void ClosedExplain()
        {
            expWin.SetActive(false);
        }


        /// <summary>
        /// Uses the same Korea-area confirmation rule as the pay popup: the tip shows the refresh
        /// cost and calls onRefresh when confirmed, unless NextDoTip is non-zero.
        /// </summary>
        public void ShowRefreshTips()
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                int confirmStatu = PlayerPrefs.GetInt("NextDoTip", 0);
                if (confirmStatu == 0)
                {
                    TipManager.GetInstance().ShowUseDimTip(shopController.refreshShopCost);
                    UseDimTip.onUseDim = onRefresh;
                }
                else
                {
                    onRefresh();
                }
            }
            else
            {
                onRefresh();
            }
            // Redraws right away with the data already held; the refreshed goods arrive later
            // through the server reply.
            Refresh();
        }
        public void onRefresh()
        {
            ShopAction.GetInstance().ApplyRefreshShop(1);
        }

        public void HideRefreshTips()
        {
            refreshTips.SetActive(false);
        }

        private BackpackController backpackController {get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }}
        private ShopNewController shopNewController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew) as ShopNewController; } }
    }

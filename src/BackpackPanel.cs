/*
 * Drives the backpack screen: it fills a pooled grid of up to 100 general item slots and a paged
 * pool of warship equipment, and keeps a detail pane and its buttons in step with the backpack
 * controller's current selection. The player, backpack, equipment, activity and currency handlers
 * are fetched from GameManager on every read. Init sets up both pools and picks a first selection.
 * Refresh, the tab click and the item click then route through OnRefesh and RefreshCurItem, which
 * choose the visible layout and fill the labels. Selling, using and composing go either to
 * TipManager's sell tip or straight to BackpackAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackpackPanel : BasePanel
{
    /// <summary>
    /// Capacity passed to itemListPool.Init for the general item grid; the equipment page pool is
    /// given 16 instead.
    /// </summary>
    private const int MaxItem = 100;
    /// <summary>
    /// Like the other handler properties below, this does not cache: each read asks GameManager for
    /// the current player and its handler, and the as-cast gives null if the handler is of another
    /// type.
    /// </summary>
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
    private EquipmentController equipmentController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.EQUIPMENT) as EquipmentController;
        }
    }

    /// <summary>
    /// Lazily finds the scene's BackpackPanel the first time it is requested; Start also assigns
    /// instance, so whichever runs first fills it.
    /// </summary>
    public static BackpackPanel GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<BackpackPanel>();
        }
        return instance;
    }

    private BackpackController backpackControler
    {
        get
        {
            // Uses a direct cast, so a handler of another type throws here instead of yielding
            // null as the as-casts above do.
            return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        }
    }

    private Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }

    private CurrencyController currencyController
    {
        get
        {
            return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        }
    }

    public UIGrid BackpackGrid;
    public UIGrid equipmentGrid;
    public List<UIToggle> ToggleList;
    public GameObject FunWindows;
    public UILabel Label_Name;
    public UILabel Label_Count;
    public UILabel Label_Info;
    public UILabel Label_Text;
    public GameObject Btn_Use;
    public GameObject Btn_Sale;
    public GameObject Btn_Compose;
    public UIIcon Icon;
    public UILabel label_pic;
    public UILabel label_compose;
    public GameObject Panel_Backpack;
    public UISprite border;

    public UILabel label_Dia;
    public UILabel label_Gold;
    public UILabel label_Color;

    public UILabel label_Iron;
    public UILabel label_Oil;
    public UILabel label_Part;

    public GameObject unEquipmentObj;
    public GameObject equipmentObj;
    public GameObject equipObj;

    public UISprite tinyType;
    public UILabel labelShipName;
    public UILabel labelPropertyName1;
    public UILabel labelPropertyName2;
    public UILabel labelPropertyNum1;
    public UILabel labelPropertyNum2;
    public GameObject[] stars;

    public UILabel equipPagelabel;
    public UISprite equipPayCurrencySprite;
    public UILabel equipPayPriceLabel;
    public UIItemDropPage equipUIItemDropPage;

    /// <summary>
    /// itemListPool holds the flat list of general items, while equipmentListPool is paged and gets
    /// its data through the delegate registered in Init.
    /// </summary>
    private UIItemListPool itemListPool = new UIItemListPool();
    private UIItemPagePool equipmentListPool = new UIItemPagePool();
    void Start() {
        instance = this;
    }
    private static BackpackPanel instance;

    public override IEnumerator Init()
    {
        // Both pools must be initialised before OnRefesh at the end of Init, because
        // RefreshItemList and RefreshEquipmentList write into them.
        itemListPool.Init(Config.BackpackItem, MaxItem, BackpackGrid.gameObject);
        equipmentListPool.Init(Config.WarshipEquipItem, 16, equipmentGrid.gameObject);
        // Gives the pool GetWarshipEquipData and EquipPageRefresh, along with the method name
        // SetItemValue; the drop page is then bound to this same pool.
        equipmentListPool.SetDelegate(GetWarshipEquipData, EquipPageRefresh, "SetItemValue", string.Empty);
        equipUIItemDropPage.SetUIItemPagePool(equipmentListPool);

		// Selects the first entry of the controller's whole DataList, or clears the selection when
		// the backpack is empty, before the item tab is shown.
		if (backpackControler.DataList.Count > 0)
            backpackControler.CurData = backpackControler.DataList[0];
        else
            backpackControler.CurData = null;
        OnRefesh(BackPackDataType.Item);
        yield break;
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
		// Each time the panel is shown, the equipment pool's page is reset.
		equipmentListPool.ResetPage ();
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        // Reopens the tab last recorded in CurWindows, which OnRefesh writes at its end. It then
        // updates the detail pane and the six currency labels, each formatted through
        // Currency.ToChineseK.
        OnRefesh(backpackControler.CurWindows);
        RefreshCurItem();
        label_Dia.text = Currency.ToChineseK(player.Diamond);
        label_Color.text = Currency.ToChineseK(player.ColorMetal);
        label_Gold.text = Currency.ToChineseK(player.gold);
        label_Iron.text = Currency.ToChineseK(player.Iron);
        label_Oil.text = Currency.ToChineseK(player.Oil);
        label_Part.text = Currency.ToChineseK(player.PartsSpare);

    }
    /// <summary>
    /// Rebuilds the panel for one tab. It gets the tab's item list and the sorted equipment list,
    /// checks the matching toggle, and picks a default selection if none exists. It then switches
    /// between the equipment layout and the general grid, refreshes both lists and finally records
    /// type as CurWindows.
    /// </summary>
    private void OnRefesh(BackPackDataType type)
    {
        List<BackpackData> itemList = backpackControler.GetItemList(type);
        List<WarshipEquipData> partEquip = backpackControler.GetPartEquipment(true);
        // The static BACKPACK_SORT flag is set to true immediately before Sort here, the same two
        // steps GetWarshipEquipData performs.
        WarshipEquipData.BACKPACK_SORT = true;
        partEquip.Sort();

        foreach (UIToggle toggel in ToggleList)
        {
            // Only the toggle whose BackpackToggleItem type equals the requested tab is switched
            // on; every other toggle is switched off. A default selection is made only when
            // CurData is null: from partEquip on the equipment tab and from itemList on any other
            // tab.
            if (toggel.GetComponent<BackpackToggleItem>().type == type)
            {
                toggel.value = true;
                if (type == BackPackDataType.Equipment)
                {
                    if (backpackControler.CurData == null && partEquip.Count > 0)
                        backpackControler.CurData = partEquip[0];
                }
                else
                {
                    if (backpackControler.CurData == null && itemList.Count > 0)
                        backpackControler.CurData = itemList[0];
                }
            }
            else
            {
                toggel.value = false;
            }
        }
        // The equipment layout appears only when the equipment tab is open and the current
        // selection's clientTypeId is Equipment. An equipment tab with no selection, or with a
        // non-equipment selection, falls back to the general grid layout.
        if (type == BackPackDataType.Equipment && backpackControler.CurData != null && backpackControler.CurData.GetInfo().clientTypeId == BackPackDataType.Equipment)
        {
            unEquipmentObj.SetActive(false);
            equipmentObj.SetActive(true);
            BackpackGrid.gameObject.SetActive(false);
            equipmentGrid.gameObject.SetActive(true);
            WarshipEquipData equipData = (WarshipEquipData)backpackControler.CurData;
            tinyType.spriteName = Config.GetTinyTypeSprite(equipData.equipInfo.tinyType);
            if (equipData.IsEquip)
            {
                equipObj.SetActive(true);
                // The ship name is prefixed with a colour code chosen from the ship's level and
                // closed with the NGUI colour-end tag [-].
                labelShipName.text = Config.GetColorFormLv(equipData.ship.GetWarshipInfo().lv) + equipData.ship.shipName + "[-]";
            }
            else
            {
                equipObj.SetActive(false);
                labelShipName.text = string.Empty;
            }
            // Lights the first equipData.star star objects and hides the rest; for example, star 3
            // with five objects activates indices 0 to 2.
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < equipData.star)
                {
                    stars[i].SetActive(true);
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }
            RefreshProperty(equipData);
        }
        else
        {
            unEquipmentObj.SetActive(true);
            equipmentObj.SetActive(false);
            BackpackGrid.gameObject.SetActive(true);
            equipmentGrid.gameObject.SetActive(false);
        }

        // RefreshCurItem runs here after a default selection may have been set in the toggle loop
        // above.
        RefreshCurItem();
        RefreshItemList(itemList);
        RefreshEquipmentList(partEquip);
        backpackControler.CurWindows = type;
    }

    /// <summary>
    /// Fills the two property rows from the first two propertyIds. Each id is narrowed to a byte
    /// and cast to FightPropertyType. The value shown is the equipment's fight property for that
    /// type, truncated to int and prefixed with a plus, so 12.7 appears as +12. With fewer than two
    /// ids, row 2 is cleared; with none, row 1 keeps its previous text.
    /// </summary>
    private void RefreshProperty(WarshipEquipData equipData)
    {
        if (equipData.equipInfo.propertyIds.Length > 0)
        {
            FightPropertyType fightType = (FightPropertyType)((byte)equipData.equipInfo.propertyIds[0]);
            labelPropertyName1.text = FightProperty.GetFightProrertyName(fightType);
            int num = (int)equipData.GetFightProperty().GetFightPropertyValue(fightType);
            labelPropertyNum1.text = "+" + num;
        }
        if (equipData.equipInfo.propertyIds.Length > 1)
        {
            FightPropertyType fightType = (FightPropertyType)((byte)equipData.equipInfo.propertyIds[1]);
            labelPropertyName2.text = FightProperty.GetFightProrertyName(fightType);
            int num = (int)equipData.GetFightProperty().GetFightPropertyValue(fightType);
            labelPropertyNum2.text = "+" + num;
        }
        else
        {
            labelPropertyName2.text = string.Empty;
            labelPropertyNum2.text = string.Empty;
        }
        tinyType.spriteName = Config.GetTinyTypeSprite(equipData.equipInfo.tinyType);
        // The sell-currency sprite and price label are optional references and are only written
        // when assigned.
        if (equipPayCurrencySprite != null)
        {
            equipPayCurrencySprite.spriteName = Currency.GetspriteName((Currency.CURRENCY_TYPE)equipData.equipInfo.sellCurrencyTypeId);
        }
        if (equipPayPriceLabel != null)
        {
            equipPayPriceLabel.text = equipData.equipInfo.sellCurrencyNum.ToString();
        }
    }

    /// <summary>
    /// Tab click handler. It scrolls the list back to its start and selects the first item of the
    /// new tab if there is one; otherwise the previous selection is kept. It then plays the check
    /// sound and rebuilds the panel through OnRefesh.
    /// </summary>
    public void OnClickToggle(GameObject obj)
    {
        BackPackDataType type = obj.GetComponent<BackpackToggleItem>().type;
        Panel_Backpack.GetComponent<UIDraggablePanel>().ResetPosition();

        List<BackpackData> itemList = backpackControler.GetItemList(type);
        if (itemList.Count > 0)
        {
            backpackControler.CurData = itemList[0];
            RefreshCurItem();
        }
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck);
        OnRefesh(type);
    }

    /// <summary>
    /// Makes curData the selection and updates the detail pane. It then calls ClickOne on every
    /// active slot in the pool that matches the item's kind: WarshipEquipItem slots for equipment,
    /// BackpackItem slots for anything else.
    /// </summary>
    public void ClickOnItem(BackpackData curData)
    {
        backpackControler.CurData = curData;
        RefreshCurItem();
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck);
        if (curData.GetInfo().clientTypeId == BackPackDataType.Equipment)
        {
            List<GameObject> itemList = equipmentListPool.GetItemList();
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null && itemList[i].activeSelf)
                {
                    WarshipEquipItem item = itemList[i].GetComponent<WarshipEquipItem>();
                    if (item!=null)
                        item.ClickOne();
                }
            }
            // For equipment, the ship name, stars and property rows are refreshed with the same
            // rules OnRefesh applies.
            WarshipEquipData equipData = (WarshipEquipData)curData;
            if (equipData != null && equipData.IsEquip)
            {
                equipObj.SetActive(true);
                labelShipName.text = Config.GetColorFormLv(equipData.ship.GetWarshipInfo().lv) + equipData.ship.shipName + "[-]";
            }
            else
            {
                equipObj.SetActive(false);
                labelShipName.text = string.Empty;
            }
            for (int i = 0; i < stars.Length; i++)
            {
                // Same star rule as in OnRefesh, written as a single comparison.
                stars[i].SetActive(i < equipData.star);
            }
            RefreshProperty(equipData);
        }
		else
		{
            List<GameObject> itemList = itemListPool.GetItemList();
            foreach (GameObject obj in itemList)
			{
				if (obj != null && obj.activeSelf)
				{
					BackpackItem item = obj.GetComponent<BackpackItem>();
					if (item != null)
						item.ClickOne();
				}
			}
		}
	}

    /// <summary>
    /// Keeps the detail pane and buttons in step with CurData. If the selected id is no longer
    /// found by GetData, or its count is zero or below (for example after the last unit is sold),
    /// the selection moves to the first item of the CurWindows tab, or to null when that tab is
    /// empty.
    /// </summary>
    private void RefreshCurItem()
    {
        if (backpackControler.CurData != null)
        {
            border.spriteName = Config.GetQualityForSpriteName(backpackControler.CurData.GetInfo().quality);
			if (backpackControler.GetData (backpackControler.CurData.id) == null || backpackControler.GetData (backpackControler.CurData.id).num <= 0) 
			{
				List<BackpackData> itemList = backpackControler.GetItemList (backpackControler.CurWindows);
				if (itemList != null && itemList.Count > 0)
					backpackControler.CurData = itemList [0];
				else
					backpackControler.CurData = null;
			}
        }
        if (backpackControler.CurData != null)
        {
            Label_Name.text = backpackControler.CurData.GetInfo().name;
            Label_Count.text = backpackControler.CurData.num.ToString();
            Label_Info.text = backpackControler.CurData.GetInfo().getDescription;
            // Any literal backslash-n pair in the description becomes a real line break on the
            // label.
            Label_Text.text = backpackControler.CurData.GetInfo().description.Replace("\\n","\n");
            Icon.gameObject.SetActive(true);
            Icon.SetIcon(Config.PropIconPath + backpackControler.CurData.GetInfo().icon, 68, 68);
            // In the America area, the sell price and compose cost go through Currency.ToChineseK;
            // in every other area, the raw number is shown.
            if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
                label_pic.text = Currency.ToChineseK(backpackControler.CurData.GetInfo().sellCurrencyNum).ToString();
            else
                label_pic.text = backpackControler.CurData.GetInfo().sellCurrencyNum.ToString();
            // When ItemPool has no compose entry for this id, label_compose is not written and
            // keeps its previous text.
            BackpackInfo info = ItemPool.GetComposeItemId(backpackControler.CurData.id);
            if (info != null)
            {
                if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
                    label_compose.text = Currency.ToChineseK(info.composeGoldNum).ToString();
                else
                    label_compose.text = info.composeGoldNum.ToString();
            }
            // In both branches, Btn_Sale is deactivated and then reactivated right after its
            // collider is enabled or disabled.
            Btn_Sale.GetComponent<BoxCollider>().enabled = true;
			Btn_Sale.gameObject.SetActive (false);
			Btn_Sale.gameObject.SetActive (true);
        }
        else
        {
            // With nothing selected while FunWindows is active, the BackpackClickOn clip is played
            // backwards from its end (time set to length, speed -1).
            if (FunWindows.activeSelf && GetComponent<Animation>())
            {
                GetComponent<Animation>()["BackpackClickOn"].time = GetComponent<Animation>()["BackpackClickOn"].length;
                GetComponent<Animation>()["BackpackClickOn"].speed = -1;
                GetComponent<Animation>().Play();
            }
            Label_Name.text = string.Empty;
            Label_Count.text = string.Empty;
            Label_Info.text = string.Empty;
            Label_Text.text = string.Empty;
            Icon.gameObject.SetActive(false);
            label_pic.text =string.Empty;
            label_compose.text = string.Empty;
			Btn_Use.SetActive(false);
			Btn_Compose.SetActive(false);
			Btn_Sale.GetComponent<BoxCollider>().enabled=false;
			Btn_Sale.gameObject.SetActive(false);
			Btn_Sale.gameObject.SetActive(true);
        }
        // Button rules: an item with use == 1 shows Use and hides Compose. Otherwise Use is
        // hidden, and Compose shows for Clip items and for Part items of quality below 4 (quality
        // 3 shows it, quality 4 does not). With no selection, both buttons are hidden.
        if (backpackControler.CurData != null && backpackControler.CurData.GetInfo().use == 1)
        {
            Btn_Use.SetActive(true);
            Btn_Compose.SetActive(false);
        }
        else
        {
            Btn_Use.SetActive(false);
            if (backpackControler.CurData != null)
            {
                if (backpackControler.CurData.GetInfo().clientTypeId == BackPackDataType.Clip)
                    Btn_Compose.SetActive(true);
                else if (backpackControler.CurData.GetInfo().clientTypeId == BackPackDataType.Part && backpackControler.CurData.GetInfo().quality < 4)
                    Btn_Compose.SetActive(true);
                else
                    Btn_Compose.SetActive(false);
            }
            else
            {
                Btn_Compose.SetActive(false);
            }
        }
    }
    public void OnEquipmentDetail()
    {
        // Stores the selection on the equipment controller as currentEquipment before the upgrade
        // panel is opened.
        equipmentController.currentEquipment = (WarshipEquipData)backpackControler.CurData;
        PanelManager.GetInstance().ShowPanel(Config.WarshipEquipUpgradePanel, false);
    }
    public void OnSale()
    {
        // Opens the shared sell tip in sell mode; SellItem then works on the same CurData.
        TipManager.GetInstance().ShowSellAndUsePropTip(true);
    }
    /// <summary>
    /// Equipment with a tinyType below 5 is sold immediately, one unit, with the forge sound and no
    /// dialog. Any other equipment, or no selection at all, opens the sell tip instead.
    /// </summary>
    public void OnSaleEquip()
    {
        if (backpackControler.CurData != null)
        {
            WarshipEquipData item = (WarshipEquipData)backpackControler.CurData;
            if (item.equipInfo.tinyType < 5)
            {
                BackpackAction.GetInstance().SellEquip(backpackControler.CurData.id, 1);
                MusicManager.instance.Play(AudioConfig.forge);
                return;
            }
        }
        TipManager.GetInstance().ShowSellAndUsePropTip(true);
    }
    /// <summary>
    /// Dispatches on prop type. EXP books open the captain experience panel. Random boxes with a
    /// non-zero needItemId start the activity controller's open-box coroutine. Blueprints look up
    /// the WarshipInfo whose id is the item's effect value and show it in the ship factory. NEW_BAG
    /// items are used directly. Any other prop is used directly when 10 or fewer are held; with
    /// more, the batch-use tip opens (for example, 11 held opens the tip).
    /// </summary>
    private void OnUse()
    {
        if (backpackControler.CurData.GetPropType() == PropType.EXP_BOOK)
        {
            PanelManager.GetInstance().ShowPanel(Config.CaptainExpPanel);
        }else if (backpackControler.CurData.GetPropType() == PropType.RANDOM_BOX && backpackControler.CurData.GetInfo().needItemId != 0)
        {
            GameManager.GetInstance().StartCoroutine(activityController.ShowOpenBox());
        }
        else if (backpackControler.CurData.GetPropType() == PropType.BLUE_MAP )
        {
            ShipFactoryController shipFactoryController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
            WarshipInfo warshipInfo = WarshipPool.GetWarshipInfo(backpackControler.CurData.GetInfo().effect);
            GameManager.GetInstance().StartCoroutine(shipFactoryController.ShowShipBlueMap(warshipInfo));
            
        }
        else if (backpackControler.CurData.GetPropType() == PropType.NEW_BAG)
        {
            BackpackAction.GetInstance().UseItem(backpackControler.CurData.id);
        }
        else
        {
            if (backpackControler.CurData.num > 10)
            {
                TipManager.GetInstance().ShowSellAndUsePropTip(false);
            }
            else
            {
                BackpackAction.GetInstance().UseItem(backpackControler.CurData.id);
            }
        }
    }
    private void OnCompose()
    {
        // Looks up the compose recipe for the selected item. Without one, tip 50006 is shown and
        // nothing is spent.
        BackpackInfo data = ItemPool.GetComposeItemId(backpackControler.CurData.id);
        if (data != null)
        {
            // UseCurrency receives this game object and the method name ComposeByDim. The compose
            // request with mode 0 is sent only when UseCurrency returns true.
            if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.GOLD, data.composeGoldNum, gameObject, "ComposeByDim"))
            {
                BackpackAction.GetInstance().ComposeItem(data.id, 0);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50006);
        }
    }

    // 是否使用钻石
    public void ComposeByDim()
    {
        // Sends the same compose request as OnCompose, but with mode 1 instead of 0; its name is
        // the one OnCompose hands to UseCurrency.
        BackpackInfo data = ItemPool.GetComposeItemId(backpackControler.CurData.id);
        if (data != null)
        {
            BackpackAction.GetInstance().ComposeItem(data.id, 1);
        }
    }

    private void ReturnBack()
    {
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false);
    }

    public void RefreshItemList(List<BackpackData> dataList)
    {
        itemListPool.Refresh(dataList);
        // Reposition follows Refresh so the grid lays out the slots the pool has just filled.
        BackpackGrid.Reposition();
    }

    /// <summary>
    /// Refills and lays out the equipment page, then re-enables every slot's collider and updates
    /// the page label. EquipPageRefresh repeats those last two steps without refilling.
    /// </summary>
    public void RefreshEquipmentList(List<WarshipEquipData> dataList)
    {
        equipmentListPool.Refresh(dataList);
        equipmentGrid.Reposition();
        List<GameObject> itemList = equipmentListPool.GetItemList();
        for (int i = 0; i < itemList.Count; i++)
        {
            WarshipEquipItem item = itemList[i].GetComponent<WarshipEquipItem>();
            if (item != null)
                item.ActiveCollider(true);
        }
        // GetPageStr supplies the page text shown under the equipment grid.
        equipPagelabel.text = equipmentListPool.GetPageStr();
    }

    public void AddEquipmentPage()
    {
        // Page changes go through the pool; EquipPageRefresh was registered with it in Init.
        equipmentListPool.AddPage();
    }
    public void SubEquipmentPage()
    {
        equipmentListPool.SubPage();
    }

    public void EquipPageRefresh()
    {
        List<GameObject> itemList = equipmentListPool.GetItemList();
        for (int i = 0; i < itemList.Count; i++)
        {
            WarshipEquipItem item = itemList[i].GetComponent<WarshipEquipItem>();
            if (item != null)
                item.ActiveCollider(true);
        }
        equipPagelabel.text = equipmentListPool.GetPageStr();
    }

    /// <summary>
    /// Advances the selection to the entry after the current one in the CurWindows list. For
    /// example, index 2 of 5 moves to index 3, while index 4 of 5, or an item not found in the
    /// list, clears the selection. With no current selection, nothing changes.
    /// </summary>
    public void RefreshToNext()
    {
        List<BackpackData> itemList = backpackControler.GetItemList(backpackControler.CurWindows);
        if (backpackControler.CurData != null)
        {
            int index = itemList.IndexOf(backpackControler.CurData);
            if (index >= 0 && index + 1 < itemList.Count)
            {
                backpackControler.CurData = itemList[index + 1];
            }
            else
            {
                backpackControler.CurData = null;
            }
        }
    }

    /// <summary>
    /// The data source registered with equipmentListPool in Init. It returns the part equipment
    /// list after applying the same BACKPACK_SORT flag and Sort as OnRefesh.
    /// </summary>
    public IList GetWarshipEquipData()
    {
        List<WarshipEquipData> partEquip = backpackControler.GetPartEquipment(true);
        WarshipEquipData.BACKPACK_SORT = true;
        partEquip.Sort();
        return partEquip;
    }
}

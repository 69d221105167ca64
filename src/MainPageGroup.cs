/*
 * Drives the guild main page. `Refresh` copies the player's guild from `GuildController` into
 * labels and inputs, and shows either member or president buttons. It also switches feature
 * buttons by their open state and area, and shows the guild's nation. The other public methods are
 * UI handlers: they open or close sub-windows, check position, feature state or guild size, and
 * send requests through `GuildAction`, `NationAction` or `CrossNationUnionWarAction`. A static
 * instance, set in `Init`, lets `TransferMemberItem` reach `SelectTransfer`. Transfer selection is
 * shared state in `guildController.selectTransferPlayer`, set by item clicks and read by the
 * confirm steps.
 */
using System;
using UnityEngine;

public class MainPageGroup : MonoBehaviour
{
    public GameObject EditWin;
    public GameObject DisbandWin;
    public UIInput DisInput;
    public UILabel Label_GuildName;
    public UILabel Label_GuildRank;
    public UILabel Label_GuilderName;
    public UILabel Label_GuildLv;
    public UILabel Label_GuildMemberCount;
    public UILabel Label_GuildExp;
    public UILabel Label_GuildDis;
    public GameObject Btn_Exit;
    public GameObject Btn_Disband;
    public UIInput InputDis;
    public UIInput InputPos;
    public TechnologyGroup techGroup;
    public GameObject ExitWin;
    public GameObject Btn_Transfer;
    public GameObject TransferWin;
    public GameObject TransferCheckWin;
    public UILabel label_transfer;
    public Tools_UIWrapContent transferWrap;
    public GameObject guildWarBtn;
    public GameObject guildWarBtnNoOpen;
    public GameObject guildMapBtn;
    public GameObject guildMapBtnNoOpen;
    public GameObject crossNationWarBtn;
    public GameObject crossNationWarBtnNoOpen;
    public UIGrid grid;
    public GameObject nationObj;
    public GameObject nationSelect;
    public UIIcon nationIcon;
    /// <summary>
    /// Set only in `Init`, so `GetInstance` returns null until `Init` has run.
    /// </summary>
    private static MainPageGroup instance;

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    private ShopNewController shopNewController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew) as ShopNewController; }
    }

    public static MainPageGroup GetInstance()
    {
        return instance;
    }

    public void Refresh()
    {
        Label_GuildDis.text = guildController.MyGuild.Announcement;
        Label_GuilderName.text = guildController.MyGuild.PresidentName;
        Label_GuildExp.text = guildController.MyGuild.NowExp.ToString();
        Label_GuildLv.text = guildController.MyGuild.Level.ToString();
        Label_GuildMemberCount.text = guildController.MyGuild.NowNumber + "/" + guildController.MyGuild.MaxNumber;
        Label_GuildName.text = guildController.MyGuild.Name;
        Label_GuildRank.text = guildController.MyGuild.Rank.ToString();
        // Relies on every position below President comparing as smaller. Presidents can disband
        // and transfer, while everyone else can only leave.
        if (guildController.MyPosition < GuildPosition.President)
        {
            //不是会长
            Btn_Exit.SetActive(true);
            Btn_Disband.SetActive(false);
            Btn_Transfer.SetActive(false);
        }
        else
        {
            Btn_Exit.SetActive(false);
            Btn_Disband.SetActive(true);
            Btn_Transfer.SetActive(true);
        }

        // The technology group refreshes only while it is visible, so a hidden group is not
        // redrawn here.
        if (techGroup.gameObject.activeSelf)
        {
            techGroup.Refresh();
        }

        // A null or empty introduction shows config string 909 instead. Any real text is passed
        // through `ShieldedWordPool.CheckStr` first. The announcement below follows the same rule.
        if (guildController.MyGuild.Introduction != null && guildController.MyGuild.Introduction != string.Empty)
        {
            InputDis.value = ShieldedWordPool.CheckStr(guildController.MyGuild.Introduction);
        }
        else
        {
            InputDis.value = Config.ConfigString[909];
        }

        if (guildController.MyGuild.Announcement != null && guildController.MyGuild.Announcement != string.Empty)
        {
            InputPos.value = ShieldedWordPool.CheckStr(guildController.MyGuild.Announcement);
        }
        else
        {
            InputPos.value = Config.ConfigString[909];
        }

        // The transfer list is redrawn only when it has entries, so an empty result leaves the
        // previous rows in place.
        if (guildController.GetTransferPlayerList().Count > 0)
        {
            transferWrap.RefreshData(guildController.GetTransferPlayerList(), "SetItemValue");
        }

        FunctionShieldState guildWarState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildWar);
        if (guildWarState == FunctionShieldState.Open)
        {
            guildWarBtn.SetActive(true);
            guildWarBtnNoOpen.SetActive(false);
        }
        else
        {
            guildWarBtn.SetActive(false);
            guildWarBtnNoOpen.SetActive(true);
        }

        //军团地图
        FunctionShieldState guildMapState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildMap);
        if (guildMapState == FunctionShieldState.Open)
        {
            guildMapBtn.SetActive(true);
            guildMapBtnNoOpen.SetActive(false);
        }
        else
        {
            guildMapBtn.SetActive(false);
            guildMapBtnNoOpen.SetActive(true);
        }

        //跨服联盟战
        FunctionShieldState crossNationWarState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CrossNationUnionWar);
        // In the America area, both cross-server war buttons are hidden whatever the feature state
        // is. The grid is then repositioned so the remaining buttons close the gap.
        if (AccountControl.GetInstance().GetAreaType() != AreaType.America)
        {
            if (crossNationWarState == FunctionShieldState.Open)
            {
                crossNationWarBtn.SetActive(true);
                crossNationWarBtnNoOpen.SetActive(false);
            }
            else
            {
                crossNationWarBtn.SetActive(false);
                crossNationWarBtnNoOpen.SetActive(true);
            }
        }
        else
        {
            crossNationWarBtn.SetActive(false);
            crossNationWarBtnNoOpen.SetActive(false);
            grid.Reposition();
        }

        FunctionShieldState guildNationState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildNation);
        // With guild nations open, a guild that already has a nation shows its icon. A guild with
        // no nation from `NationManager` shows the selector instead.
        if (guildNationState == FunctionShieldState.Open)
        {
            nationObj.SetActive(true);
            NationInfo info = NationManager.GetInstance().GetGuildNationId(guildController.MyGuild.id);
            if (info != null)
            {
                nationSelect.SetActive(false);
                nationIcon.gameObject.SetActive(true);
                nationIcon.SetIcon(info);
            }
            else
            {
                nationSelect.SetActive(true);
                nationIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            nationObj.SetActive(false);
        }
    }

    /// <summary>
    /// Must run before `Refresh` and the transfer handlers. It sets the static instance, builds the
    /// technology lists, which reads `MyGuild`, and prepares the transfer list with 7 items.
    /// </summary>
    public void Init()
    {
        instance = this;
        techGroup.init();
        transferWrap.Init(Config.TransferMemberItem,7);
    }

    public void Disband()
    {
        // The typed text must equal "dismiss" exactly, case included. A match also needs fewer
        // than 5 members: 4 members sends the request, while 5 only shows tip 3207. The confirm
        // window closes in both of these cases.
        if (DisInput.value.Equals("dismiss"))
        {
            DisbandWin.SetActive(false);
            if (guildController.MyGuild.NowNumber < 5)
            {
                GuildAction.GetInstance().DisbandGuild(DisInput.value);
            }
            else
            {
                TipManager.GetInstance().ShowTip(3207);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(1638);
        }
    }

    public void ShowNationSelect()
    {
        TipManager.GetInstance().ShowNationSelectTip(SetNation);
    }

    /// <summary>
    /// Callback from the nation select tip. A guild with no nation (null or id 0) sends the choice
    /// to the server. A guild that already has one gets `ShowGuildNationTip` for the chosen nation
    /// instead.
    /// </summary>
    public void SetNation(NationInfo info)
    {
        if (guildController.MyGuild.nation == null || guildController.MyGuild.nation.id == 0)
        {
            NationAction.GetInstance().SetGuildNation(guildController.MyGuild.id, info.id);
        }
        else
        {
            TipManager.GetInstance().ShowGuildNationTip(info);
        }
    }

    public void ExitGuild()
    {
        ExitWin.SetActive(false);
        GuildAction.GetInstance().ExitGuild();
    }

    /// <summary>
    /// Only the president can open the editor. `Refresh` runs first, then each input's value and
    /// its visible label are both written, using the same filtered text or config string 909 as
    /// `Refresh`.
    /// </summary>
    public void ShowEdit()
    {
        if (guildController.MyPosition == GuildPosition.President)
        {
            EditWin.SetActive(true);
            Refresh();
            if (guildController.MyGuild.Introduction != null && guildController.MyGuild.Introduction != string.Empty)
            {
                InputDis.value = ShieldedWordPool.CheckStr(guildController.MyGuild.Introduction);
                InputDis.label.text = ShieldedWordPool.CheckStr(guildController.MyGuild.Introduction);
            }
            else
            {
                InputDis.value = Config.ConfigString[909];
                InputDis.label.text = Config.ConfigString[909];
            }

            if (guildController.MyGuild.Announcement != null && guildController.MyGuild.Announcement != string.Empty)
            {
                InputPos.value = ShieldedWordPool.CheckStr(guildController.MyGuild.Announcement);
                InputPos.label.text = ShieldedWordPool.CheckStr(guildController.MyGuild.Announcement);
            }
            else
            {
                InputPos.value = Config.ConfigString[909];
                InputPos.label.text = Config.ConfigString[909];
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(1624);
        }
    }

    /// <summary>
    /// The introduction is filtered again before it is sent, as is the announcement in `EditPos`.
    /// </summary>
    public void EditDis()
    {
        GuildAction.GetInstance().EditDis(ShieldedWordPool.CheckStr(InputDis.value));
    }

    public void EditPos()
    {
        GuildAction.GetInstance().EditPos(ShieldedWordPool.CheckStr(InputPos.value));
    }

    public void ClosedEdit()
    {
        EditWin.SetActive(false);
    }

    public void ShowDisband()
    {
        DisbandWin.SetActive(true);
    }

    public void ClosedDisband()
    {
        DisbandWin.SetActive(false);
    }

    public void ShowExit()
    {
        ExitWin.SetActive(true);
    }

    public void ClosedExit()
    {
        ExitWin.SetActive(false);
    }

    public void Email()
    {
        TipManager.GetInstance().ShowTip(50005);
    }

    /// <summary>
    /// Shows the group on its technology tab, then asks the server for technology data.
    /// </summary>
    public void Donate()
    {
        techGroup.gameObject.SetActive(true);
        techGroup.ShowTechnology();
        GuildAction.GetInstance().ApplyTechnology();
    }

    public void Shop()
    {
        shopNewController.ShowShop(ShopType.Guild);
    }

    /// <summary>
    /// 关卡
    /// </summary>
    public void Guanka()
    {
        FunctionShieldState guildMapState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildMap);
        if (guildMapState == FunctionShieldState.Open)
        {
            PanelManager.GetInstance().ShowPanel(Config.GuildGuankaPanel);
        }
        else
        {
            TipManager.GetInstance().ShowTip(50013);
        }
    }

    /// <summary>
    /// 地图
    /// </summary>
    public void Ship()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuildMapPanel,true);
    }

    /// <summary>
    /// Entry to the guild war: the feature must be open, and the guild must meet both the level and
    /// member count from `GuildPool.GetGuildWarLimit`. Missing either one gives tip 65018.
    /// </summary>
    public void Rank()
    {
        FunctionShieldState guildWarState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildWar);
        if (guildWarState == FunctionShieldState.Open)
        {
            GuildWarInfo guildWarInfo = GuildPool.GetGuildWarLimit();
            if (guildController.MyGuild.Level < guildWarInfo.level || guildController.MyGuild.NowNumber < guildWarInfo.playerCount)
            {
                TipManager.GetInstance().ShowTip(65018);
            }
            else
            {
                PanelManager.GetInstance().ShowPanel(Config.GuildWarPanel);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50013);
        }
    }

    public void OpenTransfer()
    {
        TransferWin.SetActive(true);
        // The guild id is narrowed to `ushort` for the member list request whose results fill the
        // transfer list.
        GuildAction.GetInstance().ApplyGuildMemberLsit((ushort)guildController.MyGuild.id);
    }

    public void ClosedTransfer()
    {
        TransferWin.SetActive(false);
    }

    public void ReadyToTransfer()
    {
        // Does nothing until a member has been picked. Then the `{A}` placeholder in config string
        // 1300 is replaced with that member's name for the confirm text.
        if (guildController.selectTransferPlayer != null)
        {
            TransferCheckWin.SetActive(true);
            string misson = Config.ConfigString[1300];
            label_transfer.text = misson.Replace("{A}", guildController.selectTransferPlayer.Name);
        }
    }

    public void ClosedReadyToTransfer()
    {
        TransferCheckWin.SetActive(false);
    }

    /// <summary>
    /// Expects a selection to exist, which `ReadyToTransfer` ensures by only opening the confirm
    /// window when one is set. It sends the new president's id, then closes both transfer windows.
    /// </summary>
    public void SureToTransfer()
    {
        GuildAction.GetInstance().SetGuilder(guildController.selectTransferPlayer.id);
        TransferWin.SetActive(false);
        ClosedTransfer();
        ClosedReadyToTransfer();
    }

    /// <summary>
    /// Called after a row click. It marks the selected row by comparing each row's player by
    /// reference with the controller's selection, and clears the marker on every other row.
    /// </summary>
    public void SelectTransfer()
    {
        var items = transferWrap.GetItemList();
        for (int i = 0; i < items.Count; i++)
        {
            GuildPlayer data = (GuildPlayer)items[i].GetComponent<TransferMemberItem>().GetItemValue();
            if (guildController.selectTransferPlayer == data)
            {
                items[i].GetComponent<TransferMemberItem>().Select.SetActive(true);
            }
            else
            {
                items[i].GetComponent<TransferMemberItem>().Select.SetActive(false);
            }
        }
    }

    public void OnCrossNationUnionWar()
    {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CrossNationUnionWar);
        if (state == FunctionShieldState.Open)
        {
            // Each blocked war state has its own tip. In the OPEN state, an active guild panel is
            // switched back to its main page type, war data is requested and the war panel is
            // shown. Any state not listed does nothing.
            switch (crossNationUnionWarController.warState)
            {
                case CrossNationUnionWarController.WarState.LOCK:
                    TipManager.GetInstance().ShowTip(65047);
                break;
                case CrossNationUnionWarController.WarState.NO_ACCESS:
                    TipManager.GetInstance().ShowTip(65048);
                break;
                case CrossNationUnionWarController.WarState.MISS_APPLY:
                    TipManager.GetInstance().ShowTip(65049);
                break;
                case CrossNationUnionWarController.WarState.NEW_MEMBER:
                    TipManager.GetInstance().ShowTip(65051);
                break;
                case CrossNationUnionWarController.WarState.OPEN:
                    GuildPanel panel = PanelManager.GetInstance().GetPanel(Config.GuildPanel) as GuildPanel;
                    if (panel != null && panel.gameObject.activeSelf)
                    {
                        panel.GuildpanelType = GuildPanel.GuildPanelType.MainPage;
                    }
                    CrossNationUnionWarAction.GetInstance().ApplyCrossNationUnionWarData();
                    PanelManager.GetInstance().ShowPanel(Config.CrossNationUnionWarPanel);
                break;
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50013);
        }
    }

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
    }
}

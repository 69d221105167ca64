/*
 * Runs the new-player guide. GuideAction decodes two server messages: the saved guide step, which
 * initialises the guide controller, and the new-player reward package, which fills the backpack
 * list and opens its panel. It also sends step updates and a package request over the game
 * connection, and reports steps to the login server's statistics endpoint over HTTP. The AbsGuide
 * subclasses drive single guides by starting DoStep coroutines on GameManager and branching in
 * Judge on the controller's current guidestep. The guide controller is shared state: DoGuide
 * clears CanGuide, and the arena guide sets it back at its last step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GameClientNet;
using UnityEngine;
using Util;

/// <summary>
/// 指引相关操作类
/// </summary>
public class GuideAction : IAction
{
    /// <summary>
    /// Created on the first GetInstance call and reused afterwards; the public constructor can
    /// still make separate instances.
    /// </summary>
    private static GuideAction instance;

    #region 构造函数
    public GuideAction()
    {
    }
    public static GuideAction GetInstance()
    {
        if (instance == null)
        {
            instance = new GuideAction();
        }
        return instance;
    }
    /// <summary>
    /// Fetched from the current player on every access rather than cached, so it follows whichever
    /// player GameManager holds.
    /// </summary>
    GuideController guideController
    {
        get
        {
            return (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        }
    }
    /// <summary>
    /// Set to true once the server's saved step has been applied in OnApplyGuideList; the property
    /// can also set it.
    /// </summary>
    bool isGuideInited = false;
    public bool IsGuideInited
    {
        set
        {
            isGuideInited = value;
        }
        get
        {
            return isGuideInited;
        }
    }

    #endregion

    #region 收发协议相关   
    /// <summary>
    /// Dispatches by message id; any id other than these two guide results throws.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case (ushort)MessageId.GUIDE_LOAD_RESULT:
                #region
                OnApplyGuideList(readBytes);
                #endregion
                break;
            case (ushort)MessageId.GUIDE_RECEIVE_NEWPLAYER_FUND:
                //快速升级礼包结果
                OnApplyGuideBox(readBytes);
                break;
            default:
                throw new Exception("Not Find Receive Function,ID = " + msgId);
        }
    }

    #region 接受相关
    /// <summary>
    /// The payload is one Int32 step. InitGuide runs before both ready flags are set, so code that
    /// watches those flags finds the guide already initialised.
    /// </summary>
    private void OnApplyGuideList(ByteBuffer readBytes)
    {
        int step;
        readBytes.ReadInt32(out step);
        guideController.InitGuide(step);
        isGuideInited = true;
        guideController.initfinish = true;
    }
    #endregion
    #endregion

    #region 发送相关
    public void ApplyGuideList()
    {
    }
    /// <summary>
    /// The step goes out as a single Int32, and the loading indicator is closed right after
    /// sending.
    /// </summary>
    public void SendGuidStep(Int32 data)
    {
        ByteBuffer bBuffer = new ByteBuffer();

        bBuffer.WriteInt32(data);

        NetMsg.SendMsg((ushort)MessageId.GUIDE_GUIDE_INFO, bBuffer, true);
        LoadingControl.GetInstance().EndLoading();
    }
    /// <summary>
    /// Sent with no body; the reply arrives as GUIDE_RECEIVE_NEWPLAYER_FUND and is handled by
    /// OnApplyGuideBox.
    /// </summary>
    public void ApplyGuideBox()
    {
        
        NetMsg.SendMsg((ushort)MessageId.GUIDE_APPLY_NEWPLAYER_FUND, null, true);
    }
    /// <summary>
    /// The payload is a byte count followed by that many 7-byte records: a byte type, a UInt16 id
    /// and an Int32 count. The list is cleared first, so a repeated reply replaces the rewards
    /// instead of appending to them. With a count of 0 the list stays empty and the panel still
    /// opens.
    /// </summary>
    public void OnApplyGuideBox(ByteBuffer readBytes)
    {
        BackpackController packageController = (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        packageController.NewPlayer_Package.Clear();
        byte jlength;
        readBytes.ReadByte(out jlength);
        for (int j = 0; j < jlength; j++)
        {
            byte jRewardType;
            UInt16 jRewardId;
            Int32 rewardCount;
            readBytes.ReadByte(out jRewardType);
            readBytes.ReadUInt16(out jRewardId);
            readBytes.ReadInt32(out rewardCount);
            RewardData data = new RewardData();
            data.rewardType = jRewardType;
            data.rewardId = jRewardId;
            data.rewardCount = rewardCount;
            
            packageController.NewPlayer_Package.Add(data);
        }

        guideController.OpenNewPlayerPackage();

    }

    #region 向LoginServer发指导信息
    
    
    /// <summary>
    /// A coroutine, so it only runs when started through StartCoroutine; in demo mode it sends
    /// nothing. It builds a GET query from the server, player, account, step and channel, waits for
    /// the reply and only logs the returned text.
    /// </summary>
    public IEnumerator ApplySendStep(int step)
    {
        if (!GameManager.GetInstance().IsDemo)
        {
            int logic = AccountControl.GetInstance().currentServerId;
            string pid = GameManager.GetInstance().GetPlayer().id.ToString();
            string account = AccountControl.GetInstance().GetAccount().id.ToString();
            string name = GameManager.GetInstance().GetPlayer().name;
            // The player name is percent-encoded so spaces or '&' cannot split the query string.
            name = UrlEncode(name);
            string idfa = SystemInfo.deviceUniqueIdentifier;
            int channel = (int)AccountControl.Channel;
            WWW loginWWW = new WWW(Config.LoginServerURL + "/statistic/guide_step?logic=" + logic + "&pid=" + pid + "&account=" + account + "&name=" + name + "&step=" + step + "&idfa=" + idfa + "&channel=" + channel);
            yield return loginWWW;
            Debug.Log("Login : " + loginWWW.text);
            if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
            {
            }
        }
    }

    /// <summary>
    /// Encodes every UTF-8 byte, letters included, as '%' plus lowercase hex: "A" becomes "%41" and
    /// "é" (bytes C3 A9) becomes "%c3%a9".
    /// </summary>
    public static string UrlEncode(string str)
    {
        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < byStr.Length; i++)
        {
            sb.Append(@"%" + Convert.ToString(byStr[i], 16));
        }
        return (sb.ToString());
    }
    #endregion

    #endregion
}














public class GuideForAdvanced : AbsGuide
{
    public GuideForAdvanced()
        : base()
    { }

    /// <summary>
    /// Starts step 3101 only when the requested type is CaptainPromotion and the CaptainRank
    /// function is open; otherwise it does nothing. CanGuide is cleared after the step starts.
    /// </summary>
    public override void DoGuide(GuideType type)
    {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CaptainRank);
        if (type == GuideType.CaptainPromotion && state==FunctionShieldState.Open)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(3101));
            guideController.CanGuide = false;
        }
    }

    /// <summary>
    /// Returns CaptainRank, although DoGuide reacts to GuideType.CaptainPromotion.
    /// </summary>
    public override GuideType GetGuideType()
    {
        return GuideType.CaptainRank;
    }

    public override IEnumerator Judge(int step)
    {
        yield break;
    }
}

public class GuideForArena : AbsGuide
{
    public GuideForArena()
        : base()
    { }

    /// <summary>
    /// Starts step 3601 whatever type is passed, and clears CanGuide.
    /// </summary>
    public override void DoGuide(GuideType type)
    {
        GameManager.GetInstance().StartCoroutine(DoStep(3601));
        guideController.CanGuide = false;
    }

    /// <summary>
    /// At 3601 the arena guide is marked finished on the server as soon as it begins. At 3603 it
    /// waits frame by frame until WarCenterPanel exists, then scrolls the panel to the arena. At
    /// 3605 it drops the guide from Temp_GuideList, finishes it on the client and allows guides
    /// again.
    /// </summary>
    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 3601)
        {
            guideController.FinishGuideOnServer(GuideType.Arena);
        }
        else if (guideController.guidestep == 3603)
        {
            //等加载完才执行
            while (WarCenterPanel.GetInstance() == null)
            {
                yield return null;
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.Arena);
        }
        else if (3605 == guideController.guidestep)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Arena));
            guideController.FinishGuideOnClient(GuideType.Arena);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Arena;
    }
}


public class GuideForBluePrints : AbsGuide
{
    public GuideForBluePrints()
        : base()
    { }

    #region Property

    /// <summary>
    /// Each of these accessors looks its controller up on the current player at every use.
    /// </summary>
    Player player { get { return GameManager.GetInstance().GetPlayer(); } }

    ShipHouseController shipHouseController
    {
        get
        {
            return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        }
    }

    WarshipController warship
    {
        get
        {
            return (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        }
    }


    PlotController plot
    {
        get
        {
            return (PlotController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT);
        }
    }


    ConstructionController builController
    {
        get
        {
            return ((ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING));
        }
    }


    #endregion

    public override GuideType GetGuideType()
    {
        return GuideType.BluePrints;
    }
    public override IEnumerator Judge(int step)
    {
        ShipBluePrintsController bluePrintsController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
        if (guideController.guidestep == 1701)
        {
            plot.GetFriendShip();
            // Selects the first ship from GetWarshipList(true); an empty list would throw here.
            shipHouseController.curSelectShip = warship.GetWarshipList(true)[0];
        }
        else if (guideController.guidestep == 1702)
        {
            // The camera stays in guide mode from step 1702 until step 1706 turns it off.
            ShipCamera.instance.IsGuide = true;
        }
        else if (guideController.guidestep == 1706)
        {
            ShipCamera.instance.IsGuide = false;

            // After waiting one frame, a blueprint that is still developing moves on to the next
            // step. A developed one first increments CurIndex, which skips one step. In any other
            // state the guide stays put.
            if (bluePrintsController.ship_list[0].state == BluePrintState.DEVELOPING)
            {
                yield return 1;
                DoNextStep();
            }
            else if (bluePrintsController.ship_list[0].state == BluePrintState.DEVELOPED)
            {
                yield return 1;
                CurIndex++;
                DoNextStep();
            }


        }
        else if (guideController.guidestep == 1710)
        {

            yield break;
        }
        else
        {
            if (guideController.guidestep == 1713)
            {
                // Reparents the first guide button under the ship grid.
                ShipHousePanel.instance.GuideBtn_list[0].transform.parent = ShipHousePanel.instance.shipGrid.transform;
            }
            else if (guideController.guidestep == 1714)
            {
            }
        }
    }
}

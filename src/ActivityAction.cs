/*
 * Sends activity requests to the server and parses the replies into data for the activity
 * controller. Request methods build an optional body with ByteBuffer and send it through NetMsg.
 * The reply comes back through ProcessMessage, which picks a parser by message id. Each parser
 * reads fields in a fixed order. It then either passes the result to the controller resolved
 * through GameManager or writes controller fields directly, often followed by a panel refresh. The
 * spin wheel handlers depend on call order: OnApplyTurn fills TurnReward_Dic, which the single and
 * ten-spin replies then index by position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Util;
using GameClientNet;

/// <summary>
/// Implements IAction so the network layer can hand this class messages by id. The constructor is
/// public, so the object returned by GetInstance is not the only one that can exist.
/// </summary>
public class ActivityAction : IAction
{
    /// <summary>
    /// Created lazily by GetInstance; it stays null until the first call.
    /// </summary>
    private static ActivityAction instance = null;

    public ActivityAction()
    {

    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object on later calls; the null
    /// check takes no lock.
    /// </summary>
    public static ActivityAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ActivityAction();
        }
        return instance;
    }

    /// <summary>
    /// Dispatches a server reply to its parser by message id. Every id handled here is one above an
    /// id that a request method in this class sends; for example, ApplyActivityList sends 5633 and
    /// the reply 5634 lands in OnApplyActivityList. A case pointed at the wrong parser would
    /// misread every field of that reply.
    /// </summary>
    public void ProcessMessage(UInt16 msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 5634: OnApplyActivityList(readBytes); break;
            case 5622: OnApplySevenDayRewardList(readBytes); break;
            case 5602: OnApplyDrinkingTime(readBytes); break;
            case 5632: OnApplyOpenBox(readBytes); break;
            case 5612: OnApplyCanAwardMedal(readBytes); break;
            case 5614: OnApplyAwardMedal(readBytes); break;
            case 5652: OnApplySlotsInfo(readBytes); break;
            case 5654: OnApplyBingo(readBytes); break;
            case 5662: OnApplyOpenActivityList(readBytes); break;
            case 5664: OnApplyNewReward(readBytes); break;
            case 5702: OnApplyTurn(readBytes); break;
            case 5704: OnApplyStartTurn(readBytes); break;
            case 5706: OnApplyTurnTen(readBytes); break;
            case 5708: OnApplyPlayerLvUpReward(readBytes); break;
            case 5710: OnApplyGuanKaStarReward(readBytes); break;
            case 5712: OnApplyArenaRankReward(readBytes); break;
            case 5714: OnApplyClaimPlayerLvReward(readBytes); break;
            case 5716: OnApplyClaimGuanQiaStarReward(readBytes); break;
            case 5718: OnApplyClaimArenaRankReward(readBytes); break;
            case 5720: OnApplyRurchaseFristData(readBytes); break;
            case 5722: OnGetRurchaseFristReward(readBytes); break;
            case 5802: OnApplyMonthInfo(readBytes); break;
            case 5804: OnApplyCheck(readBytes); break;
            case 5724: OnApplyVIPExp(readBytes); break;
            case 5728: OnApplyBuildLvUpReward(readBytes); break;
            case 5730: OnApplyClaimBuildLvReward(readBytes); break;
            case 5744: onApplyRegression_Seven_DayData(readBytes); break;
            case 5742: OnApplyRegressionPlayerState(readBytes); break;
            case 5902: OnApplyCaptainRecordData(readBytes); break;
            case 5906: OnApplyRecruitCaptain(readBytes); break;

            // Unknown ids are only logged, and the buffer is left unread.
            default: Debug.Log("Not found msgid " + msgId); break;
        }

    }

    /// <summary>
    /// Sends the request with no body; the list arrives later through OnApplyActivityList.
    /// </summary>
    public void ApplyActivityList()
    {
        NetMsg.SendMsg(5633);
    }
    /// <summary>
    /// Reads a one-byte count, then for each entry two strings read with ReadStringByInt16 and one
    /// index byte, and hands the list to the controller. A count of zero still passes an empty list
    /// on.
    /// </summary>
    public void OnApplyActivityList(ByteBuffer readBytes)
    {
        byte length;
        List<ActivityInfo> activityInfoList = new List<ActivityInfo>();
        readBytes.ReadByte(out length);
        for (int i = 0; i < length; ++i)
        {
            ActivityInfo activeInfo = new ActivityInfo();
            readBytes.ReadStringByInt16(out  activeInfo.title);
            readBytes.ReadStringByInt16(out  activeInfo.context);
            readBytes.ReadByte(out  activeInfo.index);
            activityInfoList.Add(activeInfo);
        }

        activityController.OnApplyActivityList(activityInfoList);
    }
    public void ApplySevenDayRewardList()
    {

        NetMsg.SendMsg(5621);

    }
    /// <summary>
    /// Each day entry holds, in order: a claimed flag byte; a one-byte reward count followed by
    /// that many triples of UInt16 id, Int32 count and byte type; a buy flag byte; one more triple
    /// for the purchasable reward; and an Int16 buyDim. A one-byte count caps a reply at 255
    /// entries.
    /// </summary>
    public void OnApplySevenDayRewardList(ByteBuffer readBytes)
    {
        byte oneCount;
        List<SevenDayRewardData> sevenDayRewardDataList = new List<SevenDayRewardData>(); ;
        readBytes.ReadByte(out oneCount);
        for (int i = 0; i < oneCount; ++i)
        {

            SevenDayRewardData sevenDayRewardData = new SevenDayRewardData();

            readBytes.ReadByte(out sevenDayRewardData.gotReward);


            byte tweCount;
            readBytes.ReadByte(out tweCount);
            for (byte j = 0; j < tweCount; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);

                sevenDayRewardData.rewardList.Add(rewardData);

            }
            // The day comes from the entry's position, not from the stream, so the first entry
            // becomes day 1 and the seventh becomes day 7.
            sevenDayRewardData.day = (i + 1);

            byte value = 0;
            readBytes.ReadByte(out value);
            sevenDayRewardData.buyReward = value;

            RewardData rewardDataOne = new RewardData();
            readBytes.ReadUInt16(out rewardDataOne.rewardId);
            readBytes.ReadInt32(out rewardDataOne.rewardCount);
            readBytes.ReadByte(out rewardDataOne.rewardType);

            sevenDayRewardData.buyRewardData = rewardDataOne;
            readBytes.ReadInt16(out sevenDayRewardData.buyDim);
            sevenDayRewardDataList.Add(sevenDayRewardData);
        }
        activityController.OnApplySevenDayRewardList(sevenDayRewardDataList);

    }
    /// <summary>
    /// The request body is only the day byte.
    /// </summary>
    public void ApplyClaimReward(byte day)
    {
        ByteBuffer buffer = new ByteBuffer();

        buffer.WriteByte(day);
        NetMsg.SendMsg(5623, buffer);
    }
    /// <summary>
    /// Sends the same one-byte body as ApplyClaimReward but under a different id, so the id alone
    /// tells a claim from a purchase.
    /// </summary>
    public void BuyReward(byte day)
    {
        ByteBuffer buffer = new ByteBuffer();

        buffer.WriteByte(day);
        NetMsg.SendMsg(5625, buffer);
    }

    public void ApplyRegressionPlayerState()
    {
        NetMsg.SendMsg(5741);
    }
    /// <summary>
    /// Stores the raw byte in isRefressionPlayer without interpreting it.
    /// </summary>
    public void OnApplyRegressionPlayerState(ByteBuffer buffer)
    {
        byte index;
        buffer.ReadByte(out index);

        activityController.isRefressionPlayer = index;
    }

    /// <summary>
    /// Despite the On prefix, this sends a request with the day byte instead of parsing a reply.
    /// </summary>
    public void OnApplyRegressionReward(byte day)
    {
        ByteBuffer buffer = new ByteBuffer();

        buffer.WriteByte(day);
        NetMsg.SendMsg(5745, buffer);
    }

    public void ApplyRegression_SEVEN_DAYData()
    {
        NetMsg.SendMsg(5743);

    }
    /// <summary>
    /// Matches the OnApplySevenDayRewardList layout up to the reward triples. It has no buy flag,
    /// buy reward or buyDim fields, and days are again numbered from 1 by position.
    /// </summary>
    public void onApplyRegression_Seven_DayData(ByteBuffer readBytes)
    {
        byte oneCount;
        List<RegressionRewardDataInfo> sevenDayRewardDataList = new List<RegressionRewardDataInfo>();
        readBytes.ReadByte(out oneCount);
        for (int i = 0; i < oneCount; ++i)
        {

            RegressionRewardDataInfo sevenDayRewardData = new RegressionRewardDataInfo();

            readBytes.ReadByte(out sevenDayRewardData.gotReward);


            byte tweCount;
            readBytes.ReadByte(out tweCount);
            for (byte j = 0; j < tweCount; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);

                sevenDayRewardData.rewardList.Add(rewardData);

            }
            sevenDayRewardData.day = (i + 1);
            sevenDayRewardDataList.Add(sevenDayRewardData);
        }
        activityController.getApplyRegressionRewardList(sevenDayRewardDataList);

    }

    public void ApplyDrinkingTime()
    {
        NetMsg.SendMsg(5601);
    }

    /// <summary>
    /// Reads four bytes in a fixed order and forwards them unchanged; the order of the controller's
    /// parameters must match this read order.
    /// </summary>
    public void OnApplyDrinkingTime(ByteBuffer readBytes)
    {
        byte timeType, cronyBit, coexistCount, maxCoexist;
        readBytes.ReadByte(out timeType);
        readBytes.ReadByte(out cronyBit);
        readBytes.ReadByte(out coexistCount);
        readBytes.ReadByte(out maxCoexist);
        activityController.OnApplyDrinkingTime(timeType, cronyBit, coexistCount, maxCoexist);
    }

    public void ApplyDrinking()
    {
        NetMsg.SendMsg(5603);
    }

    /// <summary>
    /// The wire order is boxType then openCount, the reverse of the parameter order; OnApplyOpenBox
    /// reads the reply back in that same order.
    /// </summary>
    public void ApplyOpenBox(byte openCount, byte boxType)
    {
        ByteBuffer buffer = new ByteBuffer();

        buffer.WriteByte(boxType);
        buffer.WriteByte(openCount);

        NetMsg.SendMsg(5631, buffer);
    }

    /// <summary>
    /// Builds one reward list per opened box, keyed from 0 to openCount-1 in open order, so an
    /// openCount of 3 gives keys 0, 1 and 2. Unlike the other reward parsers, each reward here is a
    /// UInt16 id and a single count byte, with no type byte. boxType is read only to advance the
    /// buffer and is not passed on.
    /// </summary>
    public void OnApplyOpenBox(ByteBuffer readBytes)
    {
        Dictionary<UInt16, List<RewardData>> warePackageDic = new Dictionary<UInt16, List<RewardData>>();
        byte openCount = 0;
        byte boxType;
        readBytes.ReadByte(out boxType);
        readBytes.ReadByte(out openCount);
        for (int i = 0; i < openCount; ++i)
        {
            List<RewardData> rewards = new List<RewardData>();
            byte count;
            readBytes.ReadByte(out count);
            for (int j = 0; j < count; ++j)
            {
                RewardData reward = new RewardData();
                readBytes.ReadUInt16(out reward.rewardId);
                byte rewardCount;
                readBytes.ReadByte(out rewardCount);
                // The count is widened from a byte, so it ranges from 0 to 255.
                reward.rewardCount = rewardCount;
                rewards.Add(reward);
            }
            warePackageDic.Add((UInt16)i, rewards);
        }
        activityController.OnApplyOpenBox(warePackageDic);
    }

    public void ApplyCanAwardMedal()
    {
        NetMsg.SendMsg(5611);
    }

    /// <summary>
    /// Only a byte of exactly 1 gives true; 0, 2 or any other value gives false.
    /// </summary>
    public void OnApplyCanAwardMedal(ByteBuffer readBytes)
    {
        bool isCanAward = false;
        byte isCan;
        readBytes.ReadByte(out isCan);
        if (isCan == 1)
        {
            isCanAward = true;
        }
        activityController.OnApplyCanAwardMedal(isCanAward);
    }
    public void ApplyAwardMedal(byte awardMedalId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(awardMedalId);
        NetMsg.SendMsg(5613, buffer);
    }

    /// <summary>
    /// Looks up the medal locally. If it is found, this plays a sound and shows a tip with config
    /// string 167, then "+", then the prestige value; prestige 50 gives text ending in "+50". An
    /// unknown id does nothing, and the controller is not told either way.
    /// </summary>
    public void OnApplyAwardMedal(ByteBuffer readBytes)
    {
        byte awardMedalId;
        readBytes.ReadByte(out awardMedalId);
        AwardMedalsInfo info = AwardMedalsPool.GetAwardMedalsInfo(awardMedalId);
        if (info != null)
        {
            MusicManager.instance.Play(AudioConfig.UI_Award_BT);
            TipManager.GetInstance().ShowPropertyTextItem(Config.ConfigString[167] + "+" + info.awardPrestige);
        }
    }

    public void ApplySlotsInfo()
    {
        NetMsg.SendMsg(5651);
    }

    /// <summary>
    /// Reads a position byte followed by four Int32 values and forwards them in read order.
    /// </summary>
    public void OnApplySlotsInfo(ByteBuffer readBytes)
    {
        byte postion = 0;
        int todayUsedTime = 0;
        readBytes.ReadByte(out postion);
        readBytes.ReadInt32(out todayUsedTime);
        int diamond30Price;
        readBytes.ReadInt32(out diamond30Price);
        int maxRound;
        readBytes.ReadInt32(out maxRound);
        int round;
        readBytes.ReadInt32(out round);
        activityController.OnApplySlotsInfo(postion, todayUsedTime, diamond30Price, maxRound, round);
    }

    public void ApplyBingo()
    {
        NetMsg.SendMsg(5653);
    }

    /// <summary>
    /// hasRecord is an Int32, while bingoIndex after it is a single byte, so the reply is
    /// 4+1+4+4+4+4 = 21 bytes. Any size mismatch shifts every later field.
    /// </summary>
    public void OnApplyBingo(ByteBuffer readBytes)
    {
        int hasRecord;
        byte bingoIndex = 0;
        int round = 0;
        readBytes.ReadInt32(out hasRecord);
        readBytes.ReadByte(out bingoIndex);
        readBytes.ReadInt32(out round);
        int diamond50Price;
        readBytes.ReadInt32(out diamond50Price);
        int maxRound;
        readBytes.ReadInt32(out maxRound);
        int gift;
        readBytes.ReadInt32(out gift);
        activityController.OnApplyBingo(hasRecord, bingoIndex, round, diamond50Price, maxRound, gift);
    }

    public void ApplyOpenActivityList()
    {
        NetMsg.SendMsg(5661);
    }

    /// <summary>
    /// Splits the enabled activity ids into two lists. Ids 21, 22, 24, 31 and 56 go to the grow-up
    /// list, and all others go to the main list; ids [21, 5, 56] give main [5] and grow-up [21,
    /// 56]. Both controller calls are made even when a list is empty.
    /// </summary>
    public void OnApplyOpenActivityList(ByteBuffer readBytes)
    {
        List<byte> ids = new List<byte>();
        List<byte> growUpIds = new List<byte>();
        byte count = 0;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            byte id = 0;
            readBytes.ReadByte(out id);
            if (id == 21 || id == 22 || id == 24 || id == 56 || id == 31)
            {
                growUpIds.Add(id);
            }
            else
            {
                ids.Add(id);
            }
        }
        activityController.OnApplyOpenActivityList(ids);
        activityController.OnApplyOpenGrowUpActivityList(growUpIds);
    }

    public void ApplyNewReward()
    {
        NetMsg.SendMsg(5663);
    }

    public void OnApplyNewReward(ByteBuffer readbytes)
    {
        byte num;
        readbytes.ReadByte(out num);
        activityController.OnApplyNewReward(num);
    }

    /// <summary>
    /// Requests the wheel state that OnApplyTurn caches on the controller.
    /// </summary>
    public void ApplyTurn()
    {
        NetMsg.SendMsg(5701);
    }

    /// <summary>
    /// Clears the cached wheel rewards first, so a closed wheel leaves an empty dictionary. A
    /// non-zero id means the wheel is open. The parser then reads a count, then per slot a position
    /// byte, a type byte, an Int32 reward id and an Int32 count, and finally the remaining time and
    /// the free spin count. An id of 0 marks the wheel closed, and nothing more is read. The panel
    /// is refreshed in both cases.
    /// </summary>
    public void OnApplyTurn(ByteBuffer readBytes)
    {
        activityController.TurnReward_Dic.Clear();

        int id = 0;
        readBytes.ReadInt32(out id);

        if (id != 0)
        {
            byte count;
            readBytes.ReadByte(out count);

            activityController.Turn_Id = id;
            for (int i = 0; i < count; ++i)
            {
                byte pos;
                readBytes.ReadByte(out pos);

                byte type;
                readBytes.ReadByte(out type);

                int rewardId;
                readBytes.ReadInt32(out rewardId);

                int rewardCount;
                readBytes.ReadInt32(out rewardCount);

                RewardData rewardData = new RewardData();
                rewardData.rewardType = type;
                // The reward id arrives as an Int32, and the cast to ushort keeps only its low 16
                // bits.
                rewardData.rewardId = (ushort)rewardId;
                rewardData.rewardCount = rewardCount;
                // Dictionary.Add throws if the server repeats a position within one reply.
                activityController.TurnReward_Dic.Add(pos, rewardData);

                // Position 13's reward count is also kept as Turn_SuperReward; both spin reply
                // handlers later overwrite this same entry's count.
                if (pos == 13)
                {
                    activityController.Turn_SuperReward = rewardCount;
                }
            }

            int time;
            readBytes.ReadInt32(out time);
            activityController.Turn_Time.currentTimeByDouble = time;

            byte chance;
            readBytes.ReadByte(out chance);
            activityController.Turn_FreeCount = chance;

            activityController.isTurnTableClosed = false;
        }
        else
        {
            activityController.isTurnTableClosed = true;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Sends the Turn_Id stored by OnApplyTurn. If no open-wheel reply has arrived, it sends
    /// whatever id the controller held before.
    /// </summary>
    public void ApplyStartTurn()
    {
        ByteBuffer buffer = new ByteBuffer();

        buffer.WriteInt32(activityController.Turn_Id);

        NetMsg.SendMsg(5703, buffer);
    }

    /// <summary>
    /// Reads the reply id, which goes unused, then the landing position and the new super reward.
    /// The super reward is written into position 13's entry, and the landing position is looked up
    /// in TurnReward_Dic. Both keys must come from the last OnApplyTurn, or the indexer throws
    /// KeyNotFoundException. The panel refresh runs before StartTurn.
    /// </summary>
    public void OnApplyStartTurn(ByteBuffer readBytes)
    {
        int id;
        readBytes.ReadInt32(out id);

        byte pos;
        readBytes.ReadByte(out pos);

        int superReward;
        readBytes.ReadInt32(out superReward);
        activityController.Turn_Pos = pos;

        activityController.Turn_SuperReward = superReward;
        activityController.TurnReward_Dic[13].rewardCount = superReward;

        // The free count never drops below zero; a spin with a count of 0 leaves it at 0.
        if (activityController.Turn_FreeCount > 0)
        {
            activityController.Turn_FreeCount--;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
        activityController.Turn_Reward = activityController.TurnReward_Dic[pos];

        activityController.StartTurn();
    }

    /// <summary>
    /// Unlike ApplyStartTurn, the caller supplies the wheel id.
    /// </summary>
    public void ApplyTurnTen(int id)
    {
        ByteBuffer buffer = new ByteBuffer();

        buffer.WriteInt32(id);

        NetMsg.SendMsg(5705, buffer);
    }

    /// <summary>
    /// Collects the reward for each landing position in reply order, duplicates included, by
    /// looking it up in the cached wheel; a position missing from TurnReward_Dic throws. Two Int32
    /// values follow the positions: the first is stored as Turn_SuperReward and the second as
    /// position 13's count. Turn_FreeCount is left unchanged.
    /// </summary>
    public void OnApplyTurnTen(ByteBuffer buffer)
    {
        activityController.Ten_Reward.Clear();

        int id;
        buffer.ReadInt32(out id);

        byte count;
        buffer.ReadByte(out count);
        for (int i = 0; i < count; ++i)
        {
            byte pos;
            buffer.ReadByte(out pos);

            activityController.Ten_Reward.Add(activityController.TurnReward_Dic[pos]);
        }

        int spr;
        buffer.ReadInt32(out spr);

        int sprCount;
        buffer.ReadInt32(out sprCount);

        activityController.Turn_SuperReward = spr;
        activityController.TurnReward_Dic[13].rewardCount = sprCount;

        PanelManager.GetInstance().RefrushCurrentPanel();

        activityController.OnTurnForTen();
    }

    /// <summary>
    /// Requests the one-time purchase offer; the reply rebuilds rurchaseFristData.
    /// </summary>
    public void ApplyRurchaseFristData()
    {
        Debug.Log("ApplyRurchaseFristData");
        NetMsg.SendMsg(5719);
    }

    /// <summary>
    /// Replaces the controller's data object on each reply. Status 1 means got but not finished, 2
    /// means both, and any other value means neither. A one-byte count of reward triples follows
    /// the status.
    /// </summary>
    public void OnApplyRurchaseFristData(ByteBuffer readBytes)
    {
        activityController.rurchaseFristData = new RurchaseFrishData();
        readBytes.ReadInt16(out activityController.rurchaseFristData.dim);
        byte status;
        readBytes.ReadByte(out status);
        if (status == 1)
        {
            activityController.rurchaseFristData.isGet = true;
            activityController.rurchaseFristData.isFinish = false;
        }
        else if ( status == 2)
        {
            activityController.rurchaseFristData.isGet = true;
            activityController.rurchaseFristData.isFinish = true;
        }
        else
        {
            activityController.rurchaseFristData.isFinish = false;
            activityController.rurchaseFristData.isGet = false;
        }
        byte count = 0;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; ++i)
        {
            RewardData rewardData = new RewardData();
            readBytes.ReadUInt16(out rewardData.rewardId);
            readBytes.ReadInt32(out rewardData.rewardCount);
            byte type;
            readBytes.ReadByte(out type);
            rewardData.rewardType = type;
            activityController.rurchaseFristData.rewardList.Add(rewardData);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void GetRurchaseFristReward()
    {
        Debug.Log("GetRurchaseFristReward");
        NetMsg.SendMsg(5721);
    }
   
    public void OnGetRurchaseFristReward(ByteBuffer readBytes)
    {
        // Marks the offer as collected without reading the reply body, then calls Remove for
        // RMB_REWARD on the list that GetOpenActivityList returns.
        activityController.rurchaseFristData.isGet = true;
        activityController.rurchaseFristData.isFinish = true;
        activityController.GetOpenActivityList().Remove((byte)ActivityInfo.ActivityType.RMB_REWARD);
        MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyPlayerLvUpReward()
    {
        NetMsg.SendMsg(5707);
    }

    /// <summary>
    /// Each entry holds a UInt16 id, a byte level, a UInt16 price, a claimed byte, then a counted
    /// list of reward triples. PlayerLvData entries go into a List&lt;ActivityRewardData&gt;, the
    /// same element type the build, stage star and arena rank parsers use.
    /// </summary>
    public void OnApplyPlayerLvUpReward(ByteBuffer readBytes)
    {
        List<ActivityRewardData> listData = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            PlayerLvData data = new PlayerLvData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadByte(out data.rewardLv);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            byte rewardCount;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.AddReward(rewardData);
            }
            listData.Add(data);
        }
        activityController.OnApplyPlayerLvUpReward(listData);
    }



    public void ApplyBuildLvUpReward()
    {
        NetMsg.SendMsg(5727);
    }
    /// <summary>
    /// Same layout as OnApplyPlayerLvUpReward, but the entries are BuildLvData.
    /// </summary>
    public void OnApplyBuildLvUpReward(ByteBuffer readBytes)
    {
        List<ActivityRewardData> listData = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            BuildLvData data = new BuildLvData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadByte(out data.rewardLv);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            byte rewardCount;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.AddReward(rewardData);
            }
            listData.Add(data);
        }
        activityController.OnApplyBuildLvUpReward(listData);
    }
    /// <summary>
    /// Each claim request sends only the entry id as a UInt16, and the matching reply handler reads
    /// that id back and passes it to the controller.
    /// </summary>
    public void ApplyClaimBuildLvReward(UInt16 id)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(id);
        NetMsg.SendMsg(5729, buffer);
    }
    public void OnApplyClaimBuildLvReward(ByteBuffer readBytes)
    {
        UInt16 id;
        readBytes.ReadUInt16(out id);
        activityController.OnApplyClaimBuildLvReward(id);
    }

    public void ApplyGuanKaStarReward()
    {
        NetMsg.SendMsg(5709);
    }

    /// <summary>
    /// Differs from the level layout in two ways: the threshold is a UInt16 star count instead of a
    /// byte, and one Int32 star total follows all entries.
    /// </summary>
    public void OnApplyGuanKaStarReward(ByteBuffer readBytes)
    {
        List<ActivityRewardData> listData = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            GuanQiaStarsData data = new GuanQiaStarsData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadUInt16(out data.rewardStar);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            byte rewardCount;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.AddReward(rewardData);
            }
            listData.Add(data);
        }
        int star;
        readBytes.ReadInt32(out star);
        activityController.OnApplyGuanKaStarReward(listData, star);
    }

    public void ApplyArenaRankReward()
    {
        NetMsg.SendMsg(5711);

    }

    /// <summary>
    /// The threshold is a UInt16 rank, and the player's current rank follows all entries as an
    /// Int32.
    /// </summary>
    public void OnApplyArenaRankReward(ByteBuffer readBytes)
    {
        List<ActivityRewardData> listData = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ArenaRankData data = new ArenaRankData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadUInt16(out data.rewardRank);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            byte rewardCount;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                data.AddReward(rewardData);
            }
            listData.Add(data);
        }
        int playerRank;
        readBytes.ReadInt32(out playerRank);
        activityController.OnApplyArenaRankReward(listData, playerRank);
    }
    public void ApplyClaimPlayerLvReward(UInt16 id)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(id);
        NetMsg.SendMsg(5713, buffer);
    }

    public void OnApplyClaimPlayerLvReward(ByteBuffer readBytes)
    {
        UInt16 id;
        readBytes.ReadUInt16(out id);
        activityController.OnApplyClaimPlayerLvReward(id);
    }

    public void ApplyClaimGuanQiaStarReward(UInt16 id)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(id);
        NetMsg.SendMsg(5715, buffer);
    }

    public void OnApplyClaimGuanQiaStarReward(ByteBuffer readBytes)
    {
        UInt16 id;
        readBytes.ReadUInt16(out id);
        activityController.OnApplyClaimGuanQiaStarReward(id);
    }

    public void ApplyClaimArenaRankReward(UInt16 id)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(id);
        NetMsg.SendMsg(5717, buffer);
    }

    public void OnApplyClaimArenaRankReward(ByteBuffer readBytes)
    {
        UInt16 id;
        readBytes.ReadUInt16(out id);
        activityController.OnApplyClaimArenaRankReward(id);
    }

    //签到活动
    public void ApplyMonthInfo()
    {
        NetMsg.SendMsg(5801);
    }


    /// <summary>
    /// Reads the month id and check count straight into the controller. canCheck 1 means checking
    /// in is still possible, so IsMonthChecked is its inverse: 1 gives false and any other value
    /// gives true. isHaveMonthData is set before the refresh, so the panel sees the complete data.
    /// </summary>
    public void OnApplyMonthInfo(ByteBuffer readBytes)
    {
        readBytes.ReadByte(out activityController.MonthId);
        readBytes.ReadByte(out activityController.MonthCheckCount);
        byte canCheck;
        readBytes.ReadByte(out canCheck);
        if (canCheck == 1)
        {
            activityController.IsMonthChecked = false;
        }
        else
        {
            activityController.IsMonthChecked = true;
        }

        activityController.isHaveMonthData = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void ApplyCheck()
    {
        NetMsg.SendMsg(5803);
    }

    /// <summary>
    /// Only a success byte of 1 records a check-in locally, adding one to MonthCheckCount; the
    /// panel is refreshed either way.
    /// </summary>
    public void OnApplyCheck(ByteBuffer readBytes)
    {
        byte isSuccess;
        readBytes.ReadByte(out isSuccess);
        if (isSuccess == 1)
        {
            activityController.MonthCheckCount++;
            activityController.IsMonthChecked = true;
            MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }



    //Vip经验满包
    public void ApplyVIPExp()
    {
        NetMsg.SendMsg(5723);
    }

    /// <summary>
    /// Reads, in order, a UInt16 daily exp, two Int32 values, the current VIP byte and a claim flag
    /// byte.
    /// </summary>
    public void OnApplyVIPExp(ByteBuffer readBytes)
    {
        VipExpData data = new VipExpData();
        readBytes.ReadUInt16(out data.dayExp);
        readBytes.ReadInt32(out data.currentReciveExp);
        readBytes.ReadInt32(out data.maxReciveExp);
        readBytes.ReadByte(out data.currentVip);
        readBytes.ReadByte(out data.claimSign);

        activityController.OnApplyVIPExp(data);
    }
    public void ApplyClaimVipExp()
    {
        NetMsg.SendMsg(5725);
    }



    public void ApplyCaptainRecordData()
    {
        NetMsg.SendMsg(5901);
    }
    /// <summary>
    /// Reads the fixed header, then a one-byte count of Int32 officer ids. The refresh time is also
    /// copied into captainRefreshTime, and the new object replaces the controller's previous one.
    /// </summary>
    public void OnApplyCaptainRecordData(ByteBuffer readBytes)
    {
        CaptainRecordData data = new CaptainRecordData();
        readBytes.ReadInt32(out data.refreshTime);
        readBytes.ReadUInt16(out data.refreshPrice);
        readBytes.ReadByte(out data.minPiece);
        readBytes.ReadByte(out data.maxPiece);
        readBytes.ReadInt32(out data.goldRecruitPrice);
        readBytes.ReadUInt16(out data.diamondRecruitPrice);
        readBytes.ReadUInt16(out data.diamondRecruitPrice_Ten);
        readBytes.ReadByte(out data.goldRecruitNum);
        byte recordCount;
        readBytes.ReadByte(out recordCount);
        for (int i = 0; i < recordCount; i++)
        {
            int officerID=0;
            readBytes.ReadInt32(out officerID);
            data.AddOfficer(officerID);
        }
        activityController.captainRecordData = data;
        activityController.captainRefreshTime.currentTimeByDouble = data.refreshTime;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void ApplyRefreshCaptainRecord()
    {
        NetMsg.SendMsg(5903);
    }

    /// <summary>
    /// Any type other than 1 or 2 is sent as 0, so type 7 goes out as 0 and the body always holds
    /// one of three values.
    /// </summary>
    public void ApplyRecruitCaptain(byte type)
    {
        //type 0普通招募 1金币免费特待招募 2钻石10连抽
        ByteBuffer buffer = new ByteBuffer();

        if (type == 1)
        {
            buffer.WriteByte(1);
        }
        else if (type == 2)
        {
            buffer.WriteByte(2);
        }
        else
        {
            buffer.WriteByte(0);
        }
        NetMsg.SendMsg(5905, buffer);
    }
    /// <summary>
    /// A count of exactly 1 is a single recruit: its piece is shown as a tip if its count is
    /// positive, and one more byte updates goldRecruitNum. Any other count, including 0, is a
    /// multi-draw with no trailing byte. Pieces with a count of 0 are dropped, and the rest go to
    /// the school panel only if it exists.
    /// </summary>
    public void OnApplyRecruitCaptain(ByteBuffer readBytes)
    {
        List<CaptainPieceData> listData = new List<CaptainPieceData>();
        byte pieceCount = 0;
        readBytes.ReadByte(out pieceCount);
        if (pieceCount == 1)
        {
            CaptainPieceData pieceData = new CaptainPieceData();
            readBytes.ReadUInt16(out pieceData.pieceID);
            readBytes.ReadByte(out pieceData.pieceCount);
            if (pieceData.pieceCount > 0)
            {
                BackpackInfo info = ItemPool.GetBackPackInfo(pieceData.pieceID);
                TipManager.GetInstance().ShowAddCaptainPieceTip(null, info, pieceData.pieceCount);
            }
            // This writes into captainRecordData, so OnApplyCaptainRecordData must have set that
            // object first.
            readBytes.ReadByte(out activityController.captainRecordData.goldRecruitNum);
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
            List<CaptainPieceData> temp = new List<CaptainPieceData>();
            for (int i = 0; i < pieceCount; i++)
            {
                CaptainPieceData pieceData = new CaptainPieceData();
                readBytes.ReadUInt16(out pieceData.pieceID);
                readBytes.ReadByte(out pieceData.pieceCount);
                if (pieceData.pieceCount > 0)
                {
                    temp.Add(pieceData);
                }
            }
            if (SchoolPanel.GetInstance() != null)
            {
                SchoolPanel.GetInstance().captainRecordItemGroup.ShowResult(temp);
            }
        }
    }

    /// <summary>
    /// Resolved from the current player on every access instead of being cached. The as cast yields
    /// null if the registered handler is not an ActivityController.
    /// </summary>
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
    private BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
}

/*
 * Holds one sailor entry's configured values and turns its quality and job type into display data.
 * Callers fill the four private lists one value at a time through the Add methods and read them
 * back through the Get methods, which return the same list instances rather than copies. The item
 * id and item count lists are read side by side by index elsewhere, so they have to be filled in
 * matching order and length. Quality maps to a sprite name through SailorQualityType, and
 * separately to a border color by its raw number.
 */
using UnityEngine;
using System.Collections.Generic;

public class SailorInfo
{
    public ushort infoId;
    public string name;
    public string icon;				 //图标
    public byte quality;				//品质
    public byte level;					//等级
    public ushort nextLevelId;			//下一等级id
    public byte hugeTypeId;			  //水手类型id，分为炮手和水手
    public byte tinyTypeId;			  //水手职业类型id		
    public string upLimitValue;		  //水手属性上限值,以“，”分割
    public string downLimitValue;
    public int recruitFee;			//招聘水手费用
    public int atk;					//炮手
    public int hpVolume;				//水手
    public int crit;					//炮手
    public int dodge;				   //水手
    public int resistCrit;			  //水手
    public int hit;					 //炮手
    public string needItemIds;		//升至等级所需道具ids
    public string needItemNums;	   //升至等级所需道具数量
    public int upLevelNeedGold;		//升级所需金币
    public int awardSoldiers;			//侍魂资源奖励





    /// <summary>
    /// Each instance starts with empty lists that are only ever appended to here, so adding the
    /// same values twice leaves duplicates.
    /// </summary>
    List<ushort> needItemIdList = new List<ushort>();	//（中转）升至等级所需道具ids
    List<ushort> needItemNumList = new List<ushort>();	//（中转）升至等级所需道具num
    List<ushort> upLimitValueList = new List<ushort>();	//（中转）属性上限值
    List<ushort> downLimitValueList = new List<ushort>();

    public SailorInfo()
    {

    }
    #region 方法
    /// <summary>
    /// 单个添加升至等级所需道具Ids
    /// </summary>
    public void AddNeedItemId(ushort itemId)
    {
        needItemIdList.Add(itemId);
    }

    /// <summary>
    /// Returns the live list, so anything a caller adds or removes changes this entry too.
    /// </summary>
    public List<ushort> GetNeedItemIdList()
    {
        return needItemIdList;
    }

    /// <summary>
    /// 单个添加升至等级所需道具nums
    /// </summary>
    /// <param name="itemNum"></param>
    public void AddNeedItemNum(ushort itemNum)
    {
        needItemNumList.Add(itemNum);
    }

    public List<ushort> GetNeedItemNumList()
    {
        return needItemNumList;
    }

    public void AddUpLimitValueList(ushort param)
    {
        upLimitValueList.Add(param);
    }

    public List<ushort> GetUpLimitValueList()
    {
        return upLimitValueList;
    }

    public void AddDownLimitValueList(ushort param)
    {
        downLimitValueList.Add(param);
    }

    public List<ushort> GetDownLimitValueList()
    {
        return downLimitValueList;
    }

    /// <summary>
    /// Casts the raw quality byte to SailorQualityType; a value with no matching case yields an
    /// empty sprite name.
    /// </summary>
    public string GetQualitySpriteName()
    {
        switch ((SailorQualityType)quality)
        {
            case SailorQualityType.A:
                return "haiyuan06";
            case SailorQualityType.B:
                return "haiyuan07";
            case SailorQualityType.C:
                return "haiyuan08";
            case SailorQualityType.D:
                return "haiyuan09";
            case SailorQualityType.S:
                return "haiyuan20";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Matches the raw quality number rather than the enum; 0 or anything above 5 falls back to
    /// white, the same as 1.
    /// </summary>
    public Color GetBorderColor()
    {
        switch (quality)
        {
            case 5:
                return new  Color(1f, 0.54f, 0f); //S
            case 4:
                return new Color(0.68f, 0f, 1f); //A
            case 3:
                return new Color(0f, 0.8f, 1f); //B
            case 2:
                return new Color(0f, 1f, 0f); //C
            case 1:
                return Color.white; //D
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// The two NOR job types share one sprite; an unmatched type returns a single space, not an
    /// empty string.
    /// </summary>
    public string GetTinyTypeSpriteName()
    {
        switch ((SailorPostType)tinyTypeId)
        {
            case SailorPostType.GUNNER_OFFICER_NOR:
            case SailorPostType.BOATSWAIN_NOR:
                return "haiyuan_z_jun";
            case SailorPostType.GUNNER_OFFICER_ATK:
                return "haiyuan_z_gong";
            case SailorPostType.GUNNER_OFFICER_CRIT:
                return "haiyuan_z_bao";
            case SailorPostType.BOATSWAIN_HP:
                return "haiyuan_z_jia";
            case SailorPostType.BOATSWAIN_DOGE:
                return "haiyuan_z_shan";

            default:
                return " ";
        }
    }
    #endregion
}

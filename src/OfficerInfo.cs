/*
 * Holds one officer type's static data in public fields, plus per-level cost lists that are filled
 * through the Add methods. The getters turn a current level into a list index and fall back to 0
 * or to the first entry at the edges. Spells are resolved by id through SpellPool, and quality
 * together with famousQuality picks the border sprite name.
 */
using System.Collections.Generic;

public class OfficerInfo
{
    public int id;
    public string name;
    public int secondSpellId;
    public int thirdSpellId;
    public int forthSpellId = 0;
    public int star;
    public int captainScore;
    public int ingroup;
    public int nationality;
    public int roll;
    public string say;
    public string DetermineSay;
	public string icon;
	public string explain;
    public string CancelSay;
    public int recruitFee;
    public int quality;
    public int specialSpellId;
    public OfficerType captainTypeId;
    public string openSpellNeedGolds = "100;200;300;400;500";
    public string openSpellNeedItems = "2020$2;2019$3;2019$3;2019$3;2019$3";
    private List<SpecialProperty> specialPropList = new List<SpecialProperty>();
    public List<int> upStarNeedGoldList = new List<int>();
    public List<int> upStarNeedItemIdList = new List<int>();
    public List<int> upStarNeedItemNumList = new List<int>();
    public int consumeItemId = 2315;
    public string promotionNeedItemNums;
    public string promotionNeedCaptainNums;
    private List<ushort> promotionNeedItemNumsList = new List<ushort>();     
    private List<byte> promotionNeedCaptainNumsList = new List<byte>();
    public ushort promotionFiveLevelSpell;
	public string baseValue;
	public string baseSpecialValue;
    public int basePropAttack;
    public int basePropHp;
    public byte famousQuality;
    public ushort rankNeedCyId;
    public int cyId;

    /// <summary>
    /// Gold for raising the level from curStar, read at index curStar - 1. It returns 0 when
    /// curStar is 0 or not below the list count. With five entries, curStar 3 reads index 2 and
    /// curStar 5 returns 0.
    /// </summary>
    public int GetUpStarNeedGold(int curStar)
    {
        if (upStarNeedGoldList.Count > curStar && curStar > 0)
        {
            return upStarNeedGoldList[curStar - 1];
        }
        return 0;
    }

    /// <summary>
    /// Uses index curStar - 1 for a positive star and the first entry otherwise; the list must hold
    /// enough entries or the indexing throws.
    /// </summary>
    public int GetUpStarNeedItemId(int curStar)
    {
        if (curStar > 0)
        {
            return upStarNeedItemIdList[curStar - 1];
        }
        return upStarNeedItemIdList[0];
    }

    public int GetUpStarNeedItemNum(int curStar)
    {
        if (curStar > 0)
        {
            return upStarNeedItemNumList[curStar - 1];
        }
        return upStarNeedItemNumList[0];
    }

    /// <summary>
    /// Collects the second, third and fourth spells in that order, leaving out any id that
    /// SpellPool does not resolve.
    /// </summary>
    public List<SpellInfo> GetSpellInfoList()
    {
        var spellList = new List<SpellInfo>();
        if (SpellPool.GetInfo(secondSpellId) != null)
        {
            spellList.Add(SpellPool.GetInfo(secondSpellId));
        }
        if (SpellPool.GetInfo(thirdSpellId) != null)
        {
            spellList.Add(SpellPool.GetInfo(thirdSpellId));
        }
        if (SpellPool.GetInfo(forthSpellId) != null)
        {
            spellList.Add(SpellPool.GetInfo(forthSpellId));
        }
        return spellList;
    }

    public SpellInfo GetSpecialSkill()
    {
        return SpellPool.GetInfo(specialSpellId);
    }

    /// <summary>
    /// Maps quality to a border sprite. S quality with famousQuality 4 gets its own sprite, and any
    /// unlisted quality yields an empty name.
    /// </summary>
    public string GetQualitySpriteName()
    {
        switch ((CaptainQualityType)quality)
        {
            case CaptainQualityType.A:
                return "haiyuan06";
            case CaptainQualityType.B:
                return "haiyuan07";
            case CaptainQualityType.C:
                return "haiyuan08";
            case CaptainQualityType.D:
                return "haiyuan09";
            case CaptainQualityType.S:
                {
                    if (famousQuality == 4)
                    {
                        return "haiyuan_ss";
                    }
                    else
                    {
                        return "haiyuan20";
                    }
                }
        }
        return string.Empty;
    }

    public void AddPromotionNeedItemNums(ushort itemNum)
    {
        promotionNeedItemNumsList.Add(itemNum);
    }

    public List<ushort> GetPromotionNeedItemNumsList()
    {
        return promotionNeedItemNumsList;
    }

    public void AddpromotionNeedCaptainNums(byte captainNum)
    {
        promotionNeedCaptainNumsList.Add(captainNum);
    }

    public List<byte> GetPromotionNeedCaptainNumsList()
    {
        return promotionNeedCaptainNumsList;
    }

    /// <summary>
    /// Expects "propertyId$value". Without a '$', a property with both fields 0 is still added, and
    /// a non-numeric part makes int.Parse throw.
    /// </summary>
    public void AddSpecialProp(string propStr)
    {
        var propsArray = propStr.Split('$');
        var specialProperty = new SpecialProperty();
        if (propsArray.Length > 1)
        {
            specialProperty.propertyId = int.Parse(propsArray[0]);
            specialProperty.addPropertyValue = int.Parse(propsArray[1]);
        }
        specialPropList.Add(specialProperty);
    }

    public List<SpecialProperty> GetSpecialPropList()
    {
        return specialPropList;
    }

    /// <summary>
    /// Indexed directly by starLv, unlike the up-star getters, which use curStar - 1; an
    /// out-of-range level gives 0. E.g. starLv 0 reads the first entry.
    /// </summary>
    public ushort GetPromoteNeedItemNum(byte starLv)
    {
        if (starLv < promotionNeedItemNumsList.Count)
        {
            return promotionNeedItemNumsList[starLv];
        }
        return 0;
    }

    /// <summary>
    /// Same indexing as GetPromoteNeedItemNum; OfficerHandler uses it to decide how many consumed
    /// captain ids to send.
    /// </summary>
    public ushort GetPromoteNeedCaptainNum(byte starLv)
    {
        if (starLv < promotionNeedCaptainNumsList.Count)
        {
            return promotionNeedCaptainNumsList[starLv];
        }
        return 0;
    }
}

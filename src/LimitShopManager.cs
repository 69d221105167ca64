/*
 * Holds the limited shop's goods; lookup by id walks the list and returns the first match, or
 * null.
 */
using System.Collections.Generic;

public class LimitShopManager
{
    public List<LimitShopGoodsData> goodsList = new List<LimitShopGoodsData>();

    public LimitShopGoodsData GetLimitShopGoodData(int id)
    {
        foreach(LimitShopGoodsData data in goodsList)
        {
            if(data.id == id)
            {
                return data;
            }
        }
        return null;
    }
}

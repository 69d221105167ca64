/*
 * Holds the ways of earning vouchers and the goods offered in the voucher shop.
 */
using System.Collections.Generic;

public class ScoreShop
{
    public List<VoucherGetWayData> voucherGetWayList = new List<VoucherGetWayData>();

    public List<ScoreShopGoods> goodsList = new List<ScoreShopGoods>();
}

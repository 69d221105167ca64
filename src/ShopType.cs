/// <summary>
/// 商店类型 (the byte sent with the shop requests)
/// </summary>
public enum ShopType : byte
{
    NormalShop = 1,
    Guild = 3,
    Captain = 4,
    CrossNationUnionWar = 5,
}

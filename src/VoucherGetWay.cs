/// <summary>
/// 代金券获取途径：服务器下发的途径编号（1 起），VoucherGetWayData 按编号取说明文字
/// </summary>
public enum VoucherGetWay : byte
{
}

public class TiroData {
    /// <summary>
    /// 是否开启新枪手榜
    /// </summary>
    public byte isOpen;
    /// <summary>
    /// 开启时间
    /// </summary>
    public byte tiroLimitTime;
    /// <summary>
    /// 可抽次数
    /// </summary>
    public byte limitCount;
    /// <summary>
    /// 钻石
    /// </summary>
    public int dim;
    /// <summary>
    /// 钻石总数
    /// </summary>
    public int totilDim;
    /// <summary>
    /// 是否可以领取
    /// </summary>
    public byte isCanGet;
}

/// <summary>
/// RankAction's message ids (2600-2699): a request and its Result reply.
/// </summary>
public enum MsgId : ushort
{
    RankList = 2601,
    RankListResult = 2602,
    GuankaRankListResult = 2604,
    CheckPlayer = 2605,
    CheckPlayerResult = 2606,
    CheckCaptianOrSailor = 2607,
    CheckCaptianOrSailorResult = 2608,
    SurpassStar = 2609,
    SurpassStarResult = 2610,
    SurpassFightPower = 2611,
    SurpassFightPowerResult = 2612,
}

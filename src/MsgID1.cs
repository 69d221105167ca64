/// <summary>
/// ShareMissionAction's message ids (2700-2799); ApplyShareMissionACK answers the share requests.
/// </summary>
public enum MsgID1 : ushort
{
    ApplyShareMissonGO = 2701,
    ApplyShareMissionACK = 2702,
    ApplyShareCurMission = 2703,
    ShareRewardGetREQ = 2705,
}

/// <summary>
/// MissionAction's message ids (2900-2999): _C requests, _S replies.
/// </summary>
public enum CommandId : ushort
{
    MISSION_APPLSELIST_C = 2901,
    MISSION_APPLSELIST_S = 2902,
    MISSION_ACCEPT_C = 2903,
    MISSION_ACCEPT_S = 2904,
    MISSION_CHANGESELIST_C = 2905,
    MISSION_CHANGESELIST_S = 2906,
    MISSION_COMPLETE_C = 2907,
    MISSION_COMPLETE_S = 2908,
    MISSION_OPENLIST_S = 2910,
    MISSION_NUM_S = 2912,
}

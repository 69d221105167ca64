/// <summary>
/// GuideAction's message ids (2800-2899).
/// </summary>
public enum MessageId : ushort
{
    GUIDE_GUIDE_INFO = 2801,
    GUIDE_LOAD_RESULT = 2802,
    GUIDE_APPLY_NEWPLAYER_FUND = 2803,
    GUIDE_RECEIVE_NEWPLAYER_FUND = 2804,
}

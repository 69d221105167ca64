/*
 * Scrolls rolling notices across a label by restarting a position tween with each notice's text.
 * The notice list is fetched from NoticeController in Start, and Update picks notices in turn.
 */
using UnityEngine;

public class NoticeRollItem : MonoBehaviour,IItemValue
{
    public UISprite Background;
    public UILabel RollingLabel;
    private float CD = 12;
    public TweenPosition Tween;
    private int MaxCount = 3;
    private float Speed = 14f;
    /// <summary>
    /// Countdown to the next notice; starting at 0 makes the first notice show on the first Update
    /// after the list fills.
    /// </summary>
    private float Times = 0;
    private int count = 0;
    private int Next=0;
    /// <summary>
    /// Restarts the tween from its start so each notice scrolls the full path over Speed seconds
    /// (14).
    /// </summary>
    public void SetItemValue(object item)
    {
        NoticeInfo Info = (NoticeInfo)item;
        RollingLabel.text = Info.Text;
        Tween.duration = Speed;
        Tween.ResetToBeginning();
        Tween.PlayForward();
    }
    public object GetItemValue()
    {
        return this;
    }
    private NoticeController noticeController;
    void Start()
    {
        noticeController = (NoticeController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Notice);
    }
    /// <summary>Every CD seconds the next rolling notice crosses the label, MaxCount times in all.</summary>
    void Update()
    {
        if (noticeController == null || noticeController.NoticeRoll.Count == 0 || count >= MaxCount) return;
        Times -= Time.deltaTime;
        if (Times > 0) return;
        Times = CD;
        // The modulo keeps the index valid if the list shrank; with two notices and MaxCount 3 the
        // order is first, second, first, then scrolling stops.
        SetItemValue(noticeController.NoticeRoll[Next % noticeController.NoticeRoll.Count]);
        Next = (Next + 1) % noticeController.NoticeRoll.Count;
        count++;
    }
}

using UnityEngine;

public class NoticeRollItem : MonoBehaviour,IItemValue
{
    public UISprite Background;
    public UILabel RollingLabel;
    private float CD = 12;
    public TweenPosition Tween;
    private int MaxCount = 3;
    private float Speed = 14f;
    private float Times = 0;
    private int count = 0;
    private int Next=0;
    public void SetItemValue(object item)
    {
        NoticeInfo Info = (NoticeInfo)item;
        Tween.duration = Speed;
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
    void Update()
    {
        
    }
}

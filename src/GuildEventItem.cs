/*
 * One row of the guild event list: a non-null event fills the text and time labels and shows the
 * row, while null hides it and keeps the previous event.
 */
using UnityEngine;

public class GuildEventItem : MonoBehaviour
{
    //显示时间
    public UILabel label_word;
    public UILabel label_time;

    private GuildEvent _Gevent;


    public void SetItemValue(GuildEvent tEvent)
    {
        if (tEvent != null)
        {
            _Gevent = tEvent;
            label_word.text = _Gevent.GetWord;
            label_time.text = _Gevent.HappenedTime;
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public GuildEvent GetValue()
    {
        return _Gevent;
    }

}

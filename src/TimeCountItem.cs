/*
 * Shows a MyTime as six digit sprites, HH MM SS. Update redraws from currentTime every frame once
 * a time is set. Unlike the building timer, it never destroys itself and keeps showing zero.
 */
using UnityEngine;

public class TimeCountItem : MonoBehaviour,IItemValue {

    public UISprite[] sprite;
    private MyTime time;
    public string preText;
    public void SetItemValue(object item)
    {
        if (item != null)
        {
            time = (MyTime)item;

            // A null item leaves any earlier time in place. A time at or below zero is stored but
            // not drawn here; Update draws it from the next frame.
            if (time.currentTime > 0f)
            {
                showTime();
            }
        }
    }
    public void showTime()
    {
        int tempHour = (int)(time.currentTime / 3600);
        FunDo(tempHour, 0);
        int tempMinuse = ((int)time.currentTime % 3600) / 60;
        FunDo(tempMinuse, 2);
        int tempSec = ((int)time.currentTime % 3600) % 60;
        FunDo(tempSec, 4);
    }
    public object GetItemValue()
    {
        return time;
    }

    void FunDo(int temp,int count)
    {
        int tempIndex1 = temp % 10;
        int tempIndex2 = temp / 10;
        sprite[count].spriteName =preText+ tempIndex2.ToString();
        sprite[count + 1].spriteName = preText+tempIndex1.ToString();
    }

    void OnEnable()
    {
        if (gameObject.GetComponent<Animator>())
        {
            
            // Restarts the ActiveAnimator state each time the object is enabled.
            gameObject.GetComponent<Animator>().Play("ActiveAnimator");
        }
    }

    void Update()
    {
        if (time == null)
        {
            return;
        }
        showTime();  
    }
}

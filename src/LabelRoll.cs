/*
 * Counts a label up from NowNum to MaxNum. SetNum sets both ends, records the gap and plays any
 * Animation on the object. Update then adds 1/59 of the gap plus one every 0.02 seconds of game
 * time and stops at MaxNum. Each step writes the color prefix and then either the number with its
 * suffix or the player's ToChineseK form.
 */
using UnityEngine;

public class LabelRoll : MonoBehaviour {

    public int NowNum;
    public int MaxNum;

    float speed=0.02f;
    float time;
    bool CanStart = true;
    public bool IsNeedToK = false;
    public int TempNum;
    public bool ChangeScale=true;
    private string color;
    /// <summary>
    /// Added only to the plain number, never to the ToChineseK form.
    /// </summary>
    private string endStr=string.Empty;

    Player player
    {
        get { return GameManager.GetInstance().GetPlayer(); }
    }

    // Update is called once per frame
    void Update()
    {
        if (CanStart)
        {
            if (NowNum < MaxNum)
            {
                // time is the earliest moment the next step may run. There is at most one step per
                // frame, so a low frame rate slows the roll.
                if (time < Time.time) { 
                   time = Time.time + speed;
                    // Example: 0 to 600 gives a gap of 600 and steps of 600/59+1 = 11. The count
                    // passes 600 on step 55, about 1.1 seconds. The +1 keeps gaps under 59 moving.
                    NowNum += ((TempNum/59)+1);
                    if (IsNeedToK == true)
                    {
                        GetComponent<UILabel>().text = color + player.ToChineseK(NowNum).ToString();
                    }
                    else
                    {
                        
                        GetComponent<UILabel>().text = color + NowNum.ToString() + endStr;
                    }

                    // The last step can overshoot, so the value is clamped and the label is
                    // written again with the exact target.
                    if (NowNum > MaxNum)
                    {
                        NowNum = MaxNum;
                        if (IsNeedToK == true)
                        {
                            GetComponent<UILabel>().text = color + player.ToChineseK(NowNum).ToString();
                        }
                        else
                        {
                            GetComponent<UILabel>().text = color + NowNum.ToString() + endStr;
                        }
                    }
                }
            }
            else
            {
                // If the count starts at or above the target, it jumps to MaxNum without rewriting
                // the label.
                NowNum = MaxNum;
            }
        
        }

    }

    //设置值
    public void SetNum(int now, int max, string color = "")
    {
        this.NowNum = now;
        this.MaxNum = max;
        // The gap stays fixed for the whole roll, so every step is the same size.
        this.TempNum = this.MaxNum - this.NowNum;
        this.color = color;
        Animation an = gameObject.GetComponent<Animation>();
        if (an != null)
        {
            an.Play();
        }
    }

    public void SetEndStr(string str)
    {
        endStr = str;
    }
   


}

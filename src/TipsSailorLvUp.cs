/*
 * Shows a one-shot level-up tip. SetItemValue toggles the crit marker and shows "+lv", colored
 * green for 1, pink-magenta (1, 0, 0.8) for 2 and yellow for 3; other values keep the label's
 * current color. It then plays the Animation, and AnimationFinish destroys the tip's object.
 */
using UnityEngine;

public class TipsSailorLvUp : MonoBehaviour
{
    public GameObject CritGo;
    public UILabel label_Lv;

    public void SetItemValue(bool IsCrit, int lv)
    {
        if (IsCrit)
        {
            CritGo.SetActive(true);
        }
        else
        {
            CritGo.SetActive(false);
        }
        label_Lv.text = "+" + lv;
        if (lv == 1)
        {
            label_Lv.color = Color.green;
        }
        else if (lv == 2)
        {
            label_Lv.color = new Color(1, 0, 0.8f);
        }
        else if (lv == 3)
        {
            label_Lv.color = Color.yellow;
        }

        GetComponent<Animation>().Play();
    }
    public void AnimationFinish()
    {
        NGUITools.Destroy(gameObject);
    }
}

/*
 * Every frame, shifts the center object sideways by a quarter of the width difference between the
 * two labels, so that an uneven pair stays centered.
 */
using UnityEngine;

/// <summary>
///  1.两个文字的排序自动居中  2.根据文字内容调整placeholder居中时的位置
/// </summary>
public class UIAutoTipLabel : MonoBehaviour
{
    public UILabel tipLabel1;
    public UILabel tipLabel2;
    public GameObject tipLabelCenter;

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(tipLabel2 != null && tipLabel1 != null && tipLabelCenter != null)
        {
            // Example: tipLabel1 is 100 wide and tipLabel2 is 140, so the offset is -40/4 = -10.
            // Integer division rounds toward zero.
            int offset = -(tipLabel2.width - tipLabel1.width) / 4;
            tipLabelCenter.transform.localPosition = new Vector3(offset, 0, 0);
        }
	}
}

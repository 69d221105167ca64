/*
 * Shows a text value together with up to two progress bars, each filled as a fraction of max (30
 * of 120 gives 0.25). SetValueAndName also sets an optional name label. Sliders that are not
 * assigned are skipped.
 */
using UnityEngine;

public class LabelAndSlider : MonoBehaviour
{
	public UILabel	nameLabel;
	public UILabel 	label;
    public UISlider slider;
    public UISlider NextSlider;

    public void SetValue(string str, float tValue, float NextValue, float max)
    {
        label.text = str;
        if (slider != null)
        {
            slider.value = tValue / max;
        }
        if (NextSlider != null)
        {
            NextSlider.value = NextValue / max;
        }
    }

    public void SetValueAndName(string name, string str, float tValue, float NextValue, float max)
    {
        if (nameLabel != null)
        nameLabel.text = name;
        SetValue(str, tValue, NextValue, max);
    }
}

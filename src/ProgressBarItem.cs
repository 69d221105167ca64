/*
 * Animated resource bar. Begin hides the bar for one second, then fills it in 1% steps across
 * segments whose sizes are listed in Max until the added amount is reached. SetValue shows a
 * static marker at NowNum / Max with the slider empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 资源条滚动条
/// </summary>
public class ProgressBarItem : MonoBehaviour
{

    public UISlider slider;
    public UISprite backGround;

    private float tempValue;

    private float timeScale = 2.0f;

    public IEnumerator Begin(float LastValue, float AddValue, List<float> Max)
    {
        gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        if (this.gameObject != null)
        {
            gameObject.SetActive(true);
            backGround.gameObject.SetActive(true);
            backGround.width = (int)(slider.backgroundWidget.width * LastValue / Max[0]);
            slider.value = LastValue / Max[0];
            float _tMax = 0;
            for (int i = 0; i < Max.Count; i++)
            {
                _tMax += Max[i];
            }

            int index = 0;
            // tempValue counts the amount added, with each 1% step adding 1% of the current
            // segment. E.g. LastValue 50, Max [100, 200], AddValue 80: fifty steps fill segment 0
            // and add 50, then the slider resets and fifteen steps of 2 reach 80.
            while (tempValue < AddValue && this.gameObject != null)
            {
                slider.value += 0.01f;
                tempValue += Max[index] * 0.01f;
                if (slider.value >= 1)
                {
                    index++;
                    slider.value = 0;
                    backGround.gameObject.SetActive(false);
                }

                yield return new WaitForSeconds(0.01f);
            }
        }
    }

    public void SetValue(float NowNum, float Max)
    {
        backGround.width = (int)(slider.backgroundWidget.width * NowNum / Max);
        slider.value = 0;
    }
}

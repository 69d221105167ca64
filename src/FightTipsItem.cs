/*
 * One battle tip: Show sets bold text and, if the item is active, starts Disappear. Disappear
 * waits for the entry animation, drifts the tip upward and then destroys it; Stop ends the drift
 * early.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 战斗界面的tip item
/// </summary>
public class FightTipsItem : MonoBehaviour
{
    public UILabel desLabel;
    public Animation ani;

    private bool isStop;

    public IEnumerator Show(bool isSelf, string str, int colorCount)
    {
        isStop = false;
        desLabel.text = "[b]" + str;

        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(Disappear());
        }
        yield break;
    }

    private IEnumerator Disappear()
    {
        while (ani.isPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // t grows by 0.01 per frame for 100 frames, and each frame moves y by 4 × t, about 202
        // units in all.
        float t = 0;
        while (t < 1f && !isStop)
        {
            t += 0.01f;
            if (!isStop)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + 4f, transform.localPosition.z), t);
            }
            yield return null;
        }
        DestroyImmediate(this.gameObject);
    }

    public void Stop()
    {
        isStop = true;
    }
}

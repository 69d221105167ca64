/*
 * Bubble text placed at x -300 and stacked 80 units higher per index. It drifts upward and then
 * destroys itself.
 */
using UnityEngine;
using System.Collections;


public class PaopaoTip : MonoBehaviour {

    public string contents;
    public UILabel contentLabel;

    public void SetContents(string contents,int index=0)
    {
        this.contents = contents;
        this.contentLabel.text = contents;
        this.transform.localPosition = new Vector3(-300, -300+index*80, transform.localPosition.z);
        StartCoroutine("DestorySelf");
    }

    public IEnumerator DestorySelf()
    {
        float t = 0;
        while (t < 1)
        {
            // t grows by half the frame time, so the loop lasts about two seconds. Each frame
            // lerps by fraction t toward a point 4 units higher, so the steps grow as t nears 1.
            t += Time.deltaTime / 2;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(-300, transform.localPosition.y + 4, transform.localPosition.z), t);
            yield return null;
        }
        DestroyImmediate(this.gameObject);
    }
}

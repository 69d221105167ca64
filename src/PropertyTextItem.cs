/*
 * Floating text entry. SetItemValue shows the string, starts an upward drift, and destroys the
 * object five seconds later whether or not the drift has finished.
 */
using UnityEngine;
using System.Collections;

public class PropertyTextItem : MonoBehaviour, IItemValue
{

    public UILabel label;
    public string word;
    public UISprite left;
    public UISprite Right;

    public void SetItemValue(object item)
    {
        word = (string)item;
        label.text = word;
        StartCoroutine(Disappear());
        Destroy(gameObject, 5);
    }

    public object GetItemValue()
    {
        return word;
    }

    IEnumerator Disappear()
    {
        // Needs an Animation component on this object, and the drift waits until its clip stops
        // playing.
        while (GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        float t = 0;
        while (t < 1)
        {
            // t grows by deltaTime/5, so the loop lasts about five seconds. Each frame moves a
            // fraction t towards a point 5 units above the current position, so the text keeps
            // rising.
            t += Time.deltaTime / 5;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + 5, transform.localPosition.z), t);
            yield return null;

        }
    }

    public void AddItem()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, transform.localPosition.z);
    }
}

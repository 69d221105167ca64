/*
 * Sets the label text and schedules the object's destruction 11 seconds later.
 */
using UnityEngine;

public class RollTextItem : MonoBehaviour {
    public UILabel word;

    public void SetWord(string t)
    {
        word.text = t;
        Destroy(this.gameObject,11);
    }
}

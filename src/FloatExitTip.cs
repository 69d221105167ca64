/*
 * Displays the given text. A click on the tip destroys it and refreshes the current panel.
 */
using UnityEngine;

public class FloatExitTip : MonoBehaviour {

    public string contents;
    public float restTime;
    public UILabel contentLabel;

    public void SetContents(string con)
    {
        contents = con;
        contentLabel.text = contents;
    }
    private void OnClick()
    {
            NGUITools.Destroy(this.gameObject);
            PanelManager.GetInstance().RefrushCurrentPanel();
    }
}

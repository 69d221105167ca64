/*
 * A chat phrase list item: it shows a shortened phrase, highlights on hover and hands its object
 * to the chat panel when chosen.
 */
using UnityEngine;

public class WordLabelItem : MonoBehaviour,IItemValue{
    public UILabel word;
    public UISprite higlight;
    string WordText;

    public void SetItemValue(object item)
    {
        string temp = (string)item;
        WordText = temp;
        string wordtext = temp;
        // The display keeps the first six characters and always adds "..", while GetItemValue
        // returns the full text.
        if (temp.Length > 6)
        {
            wordtext = temp.Remove(6);
        }
        word.text = wordtext + "..";
    }

    void OnHover(bool isOver)
    {
        if (isOver)
        {
            higlight.gameObject.SetActive(true);
            word.color = Color.white;
        }
        else
        {
            higlight.gameObject.SetActive(false);
            word.color = new Color(0.29f , 0.79f ,1f);
        }
    }
#region IItemValue实现
    public object GetItemValue()
    {
        return WordText;
    }
#endregion

    public void WordChose()
    {
        // Does nothing if the panel manager returns no chat panel.
        ChatPanel temp = (ChatPanel)PanelManager.GetInstance().GetPanel(Config.ChatPanel);
        if (temp != null)
        {
            temp.WordChose(this.gameObject);
        }
    }
}
